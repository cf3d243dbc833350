namespace DomainModel
{
    /// <summary>
    /// Which search box a keyword was typed into.
    /// </summary>
    public enum SearchType
    {
        Article,
        Question
    }
}
