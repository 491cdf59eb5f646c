/*
 * Gives the English type word for each ValueType by its integer value, for CheckValues format
 * messages.
 */
using System;

namespace DALROTRA
{
    public static class ValueTypeHelper
    {
        public static string Name(this ValueType type)
        {
            return new string[] { "Short", "Int", "Long", "Float", "Double" }[Convert.ToInt32(type)];
        }
    }
}
