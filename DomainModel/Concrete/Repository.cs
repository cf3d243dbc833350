using System;
using System.Collections.Generic;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Dialect;
using NHibernate.Driver;

namespace DomainModel.Concrete
{
    /// <summary>
    /// Base of the NHibernate repositories: one session factory for each connection string, a
    /// session for reading, and a short stateless session for each write, so that nothing but
    /// the objects a write method is given reaches the database.
    /// </summary>
    public abstract class Repository
    {
        private static readonly Dictionary<string, ISessionFactory> _factories = new Dictionary<string, ISessionFactory>();
        private readonly ISessionFactory _factory;
        protected readonly ISession Session;

        protected Repository(string connectionString)
        {
            lock (_factories)
            {
                if (!_factories.TryGetValue(connectionString, out _factory))
                {
                    var configuration = new Configuration().DataBaseIntegration(db =>
                    {
                        db.ConnectionString = connectionString;
                        db.Dialect<PostgreSQL83Dialect>();
                        db.Driver<NpgsqlDriver>();
                    });
                    configuration.AddAssembly(typeof(Repository).Assembly);
                    _factory = configuration.BuildSessionFactory();
                    _factories.Add(connectionString, _factory);
                }
            }
            Session = _factory.OpenSession();
        }

        protected void Write(Action<IStatelessSession> work)
        {
            using (IStatelessSession session = _factory.OpenStatelessSession())
            using (ITransaction transaction = session.BeginTransaction())
            {
                work(session);
                transaction.Commit();
            }
        }

        /// <summary>
        /// Inserts an entity with no Id yet, which sets its new Id, and updates any other.
        /// </summary>
        protected void Save(object entity, int id)
        {
            Write(s =>
            {
                if (id == 0)
                    s.Insert(entity);
                else
                    s.Update(entity);
            });
        }

        protected void Execute(string hql, string name, object value)
        {
            Write(s => s.CreateQuery(hql).SetParameter(name, value).ExecuteUpdate());
        }
    }
}
