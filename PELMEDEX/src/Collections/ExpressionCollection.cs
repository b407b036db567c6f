using System;
using System.Collections;

namespace PELMEDEX.Collections
{
	public sealed class ExpressionCollection : CollectionBase
	{
		public ExpressionCollection(string holeFilterExpression)
		{
			  SplitFilter(holeFilterExpression);
		}

		/// <summary>
		/// Parameterless constructor
		/// </summary>
		public ExpressionCollection()
		{}

		public void SplitFilter(string holeFilterExpression)
		{
			// One pass from the left, so AND and OR split in the order they appear.
			int pri=0;
			for(int i=4;i<=holeFilterExpression.Length;i++)
			{
				if(holeFilterExpression.Substring(i-4,4).ToUpper()==" OR ")
				{
					this.Add(new Expression(holeFilterExpression.Substring(pri,i-pri-4)));
					pri=i;
				}
				else if(i>=5 && holeFilterExpression.Substring(i-5,5).ToUpper()==" AND ")
				{
					this.Add(new Expression(holeFilterExpression.Substring(pri,i-pri-5)));
					pri=i;
				}
			}
			this.Add(new Expression(holeFilterExpression.Substring(pri)));
		}

		/// <summary>
		/// Gets the Expression at the given index
		/// </summary>
		public Expression Item(int index)
		{
			return (Expression) List[index];
		}

		/// <summary>
		/// Method to add an item to the collection - use strong typing to ensure 
		/// that only Expression types are allowed in the collection
		/// </summary>
		/// <param name="value">The Expression to add</param>
		/// <returns>The index of the new Expression</returns>
		public int Add(Expression value)
		{
			return (List.Add(value));
		}

		/// <summary>
		/// Method to remove an item from the collection.  Use stong typing to 
		/// ensure that only Expressions can be removed
		/// </summary>
		/// <param name="value">The Expression to remove</param>
		public void Remove(Expression value)
		{
			List.Remove(value);
		}
	}
}
