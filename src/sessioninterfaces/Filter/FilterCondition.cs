namespace sessioninterfaces.Filter
{
    public sealed class FilterCondition
    {
        private string _ownerProperty;
        private System.IComparable _value;
        private FilterClause _operator;

        public FilterCondition(string ownerProperty, System.IComparable value, FilterClause op)
        {
            _ownerProperty = ownerProperty;
            _value = value;
            _operator = op;
        }

        public string OwnerProperty { get { return _ownerProperty; } }

        public System.IComparable Value { get { return _value; } }

        public FilterClause Operator { get { return _operator; } }
    }
}
