namespace sessioninterfaces.Filter
{
    public enum FilterClause
    {
        Equals,
        IsNotEqualTo,
        Greater,
        Less
    }
}
