namespace sessioninterfaces.Filter
{
    public enum FilterOperand
    {
        And,
        Or
    }
}
