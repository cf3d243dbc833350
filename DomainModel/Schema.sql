-- The tables of the NHibernate mappings (Concrete/Mappings.hbm.xml); applied once, when absent.
create table ArticleCategory (Id serial primary key, Name varchar(100) not null, ParentId int, State int not null default 0, IsHot boolean);
create table Article (Id serial primary key, Title varchar(200) not null, Body text, SubjectImage varchar(500), CategoryId int not null,
    PostUserName varchar(100), PostTime timestamp, ModifyTime timestamp, Clicks int not null default 0);
create table ArticleTag (Id serial primary key, ArticleId int not null, Name varchar(100) not null);
create table Authority (Id serial primary key, Name varchar(100) not null, ArticleCategoryId int not null);
create table UserAuthority (UserName varchar(100) not null, AuthorityId int not null, primary key (UserName, AuthorityId));
create table Link (Id serial primary key, Name varchar(100) not null, Url varchar(500) not null);
create table QuestionCategory (Id serial primary key, Name varchar(100) not null);
create table Question (Id serial primary key, Title varchar(200) not null, Body text, CategoryId int not null,
    PostUserName varchar(100), PostTime timestamp, State int not null default 0);
create table Answer (Id serial primary key, QuestionId int not null, Body text, PostUserName varchar(100), PostTime timestamp, State int);
create table Resource (Id serial primary key, FileName varchar(500), ContentType varchar(200), FileContents bytea);
create table Keyword (Id serial primary key, Name varchar(200) not null, Type int not null, Count int not null);
create table UserProfile (UserName varchar(100) primary key, Score int not null);
