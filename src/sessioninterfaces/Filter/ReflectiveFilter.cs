/*
 * Filters a collection of TClass against a queue of property conditions and returns the matches in
 * a new TCollection. AddFilter wraps a property name, a comparison value and a clause in a
 * FilterCondition and enqueues it in a FilterChain, with or without an explicit operand. Filter
 * passes that chain to the nested CollectionFilter, which tests each item with FilterEvaluator and
 * adds the items that pass to a fresh result collection.
 */
namespace sessioninterfaces.Filter
{
    public sealed class ReflectiveFilter<TClass, TCollection>
        where TCollection : System.Collections.Generic.ICollection<TClass>, new()
    {
        private FilterChain _queue;
        private TCollection _result;

        public ReflectiveFilter()
        {
            _queue = new FilterChain();
            // A MemberAccessException from creating TCollection is rethrown with a fixed message.
            try { _result = new TCollection(); }
            catch (System.MemberAccessException) { throw new System.MemberAccessException("ReflectiveFilter<TClass, TCollection> requires TClass with public default constructor."); };
        }

        public void AddFilter(string property, System.IComparable obj, FilterClause fc, FilterOperand fo)
        {
            FilterCondition predicate = new FilterCondition(property, obj, fc);
            _queue.Enqueue(predicate, fo);
        }

        public void AddFilter(string property, System.IComparable obj, FilterClause fc)
        {
            FilterCondition predicate = new FilterCondition(property, obj, fc);
            _queue.Enqueue(predicate);
        }

        public TCollection Filter(TCollection collection)
        {
            // With no conditions queued, the input instance itself is returned, not a copy.
            if (_queue.Count() == 0) { return collection; }
            CollectionFilter kernel = new CollectionFilter(_queue);
            // A new result on each call keeps matches from an earlier call out of this one.
            _result = new TCollection();
            return kernel.Apply(collection, _result);
        }

        private sealed class CollectionFilter
        {
            private FilterChain _queue;

            public CollectionFilter(FilterChain queue)
            {
                _queue = queue;
            }

            public TCollection Apply(TCollection valQueue, TCollection valResult)
            {
                object val = null;
                bool pass = default(bool);
                try
                {
                    foreach (TClass obj in valQueue)
                    {
                        val = obj;
                        pass = false;
                        bool check = true;
                        // Conditions are read in queue order. A match on an Or entry accepts the
                        // item at once, while And entries fold into check. Example: with entries
                        // A(And) and B(And), where A matches and B does not, pass and check are
                        // both true after A, then pass becomes false after B, so the item is
                        // dropped. The last value of pass decides.
                        foreach (System.Collections.Generic.KeyValuePair<FilterCondition, FilterOperand> entry in _queue)
                        {
                            pass = FilterEvaluator<TClass>.Matches(val, entry.Key);
                            if (pass && entry.Value == FilterOperand.Or) { break; }
                            else if (entry.Value == FilterOperand.And) { pass = pass == true && check == true; check = pass; }
                        };
                        if (pass) { valResult.Add((TClass)val); };
                    };
                }
                catch (System.NullReferenceException) { throw new System.NullReferenceException("ReflectiveFilter<TKernel, TContainer> contains invalid TKernel queue; because, cast from object to TKernel caused a ''Null object'' condition."); };
                return valResult;
            }
        }
    }
}
