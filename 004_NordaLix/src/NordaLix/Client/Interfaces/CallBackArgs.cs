/*
 * Carries a DataSet and an ArrayList as the payload of a CallBackDelegate call; both are set once
 * in the constructor and are read-only afterwards.
 */
using System.Data;
using System.Collections;

namespace NordaLix.Client.Interfaces
{
	public class CallBackArgs
	{
		private DataSet _Element;
		private ArrayList _Collection;

		public CallBackArgs(DataSet element, ArrayList collection)
		{
			// Stores the references as given, null included.
			_Element = element;
			_Collection = collection;
		}


		public DataSet Element
		{
			get
			{
				return _Element;
			}
		}

		public ArrayList Collection
		{
			get
			{
				return _Collection;
			}
		}
	}
}
