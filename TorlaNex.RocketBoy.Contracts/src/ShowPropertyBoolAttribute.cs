/*
 * Attribute whose ShouldDraw decides whether a property is shown, by testing a given value against
 * a list of strings with the chosen operation.
 */
using System;

namespace TorlaNex.RocketBoy.Contracts
{
    public class ShowPropertyBoolAttribute : Attribute
    {
        public string propertyName { get; set; }
        public string[] compareTo { get; set; }
        public ShowPropertyOp hideOperation { get; set; }

        public ShowPropertyBoolAttribute(string property, ShowPropertyOp op, params string[] compareTo)
        {
            propertyName = property;
            this.compareTo = compareTo;
            this.hideOperation = op;
        }

        public bool ShouldDraw(object obj1)
        {
            // An empty compareTo makes every operation return false, and so does any operation not
            // handled by the switch.
            switch (hideOperation)
            {
            case ShowPropertyOp.NotEqual:
                // Equals and NotEqual compare the text from obj1.ToString(), so an enum value
                // matches by its name.
                string value = obj1.ToString();
                for (int i = 0; i < compareTo.Length; i++)
                    if (!value.Equals(compareTo[i])) // if it doesnt equal an item, return true because its not equal
                        return true;
                return false;
            case ShowPropertyOp.Equals:
                {
                    string value2 = obj1.ToString();
                    for (int i = 0; i < compareTo.Length; i++)
                        if (value2.Equals(compareTo[i]))  // if it equals anything, return true because its equal
                            return true;
                    return false;
                }
            case ShowPropertyOp.GreaterThan:
                for (int i = 0; i < compareTo.Length; i++)
                {
                    // GreaterThan and LessThan parse each entry with float.Parse, which follows
                    // the current culture, and unbox obj1 as float. obj1 must therefore be a boxed
                    // float, since a boxed int throws InvalidCastException. With compareTo {"2",
                    // "5"} and obj1 set to 3f, GreaterThan returns true at "2".
                    float f = float.Parse(compareTo[i]);
                    if ((float)obj1 > f) // it is greater than this item, return true
                        return true;
                }
                return false;
            case ShowPropertyOp.LessThan:
                for (int i = 0; i < compareTo.Length; i++)
                {
                    float f = float.Parse(compareTo[i]);
                    if ((float)obj1 < f) // it is less than this item, return true
                        return true;
                }
                return false;
            default:
                return false;
            }
        }
    }
}
