/*
 * Carries the control ID, numeric ID and caller-supplied data of a clicked button to its handlers;
 * all three are fixed at construction.
 */
using System;

namespace Fact.Controls
{
	public delegate void ButtonClickedHandler(object sender, ButtonClickedArgs e);

	public class ButtonClickedArgs : EventArgs
	{
		private string _ControlID;
		private int _ID;
		private object _UserData;

		public ButtonClickedArgs(string controlID, int ID, object userData)
		{
			_ControlID = controlID;
			_ID = ID;
			_UserData = userData;
		}

		public string ControlID { get { return (_ControlID); } }
		public int ID { get { return (_ID); } }
		public object UserData { get { return (_UserData); } }
	}
}
