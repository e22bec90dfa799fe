namespace sessioninterfaces.Filter
{
    public sealed class FilterChain : System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<FilterCondition, FilterOperand>>
    {
        private System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<FilterCondition, FilterOperand>> _items =
            new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<FilterCondition, FilterOperand>>();

        public void Enqueue(FilterCondition condition, FilterOperand operand)
        {
            _items.Add(new System.Collections.Generic.KeyValuePair<FilterCondition, FilterOperand>(condition, operand));
        }

        public void Enqueue(FilterCondition condition)
        {
            Enqueue(condition, FilterOperand.And);
        }

        public int Count()
        {
            return _items.Count;
        }

        public System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<FilterCondition, FilterOperand>> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
