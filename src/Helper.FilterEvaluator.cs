/*
 * Tests one filter condition against an object by reading the condition's named property of T
 * through reflection and comparing the condition's value with it.
 */
using System;
using sessioninterfaces.Filter;

internal sealed class FilterEvaluator<T>
{
    public static bool Matches(object obj, FilterCondition clause)
    {
        bool match = false;

        // The comparison runs clause value against property value, so the signs look inverted.
        // Greater matches when r < 0, that is, when the property exceeds the clause value: a
        // clause of 5 against a property of 7 matches. Operators not listed always give false.
        int r = clause.Value.CompareTo(typeof(T).GetProperty(clause.OwnerProperty).GetValue(obj, null));

        switch (clause.Operator)
        {
            case FilterClause.Equals:
                if (!(r != 0)) { match = true; }
                break;
            case FilterClause.IsNotEqualTo:
                if (r != 0) { match = true; }
                break;
            case FilterClause.Greater:
                if (r < 0) { match = true; }
                break;
            case FilterClause.Less:
                if (r > 0) { match = true; }
                break;
        }
        return match;
    }
}
