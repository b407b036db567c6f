/*
 * Holds MispelledWord items in an ArrayList. Add rejects null with ArgumentNullException and any
 * other type with ArgumentException. Item casts back with as, giving null for a non-MispelledWord
 * entry.
 */
using System;
using System.Collections;
using PELMEDEX.Windows.Forms.SpellCheck.Dictionary;


namespace PELMEDEX.Windows.Forms.SpellCheck
{
    public class MisspellingList : ArrayList
    {
        public override int Add(object value)
        {
            if(value == null)
            {
                // Throw an exception
                throw new ArgumentNullException("value", "Items in a MisspellingList list cannot be null");
            }

            if (!(value is MispelledWord))
            {
                // Throw an exception
                throw new ArgumentException("Items in a MisspellingList array must be of type MISSPELLING");
            }

            return base.Add(value);
            
        }

        public MispelledWord Item(int index)
        {
            return this[index] as MispelledWord;
        }



    }
}
