/*
 * Defines a menu entry with a name, numeric ID, user data and an optional keyboard shortcut, and a
 * list type for holding such entries.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Fact.Controls
{

	public class ButtonMenuItem
	{
		public readonly string MenuName;
		public readonly int MenuID;
		public readonly object UserData;
		private Shortcut _Shortcut;

		public ButtonMenuItem(string menuName, int menuID, object userData)
		{
			MenuName = menuName;
			MenuID = menuID;
			UserData = userData;
			// Entries start with no shortcut; unlike the readonly fields, it can be assigned
			// later.
			_Shortcut = Shortcut.None;
		}

		public Shortcut Shortcut { get { return (_Shortcut); } set { _Shortcut = value; } }
	}

	public class ButtonMenuArrayList : ArrayList
	{
		private int Add(Object value) { return (base.Add(value)); }
		/// <summary>
		/// Casting to Object sends the call to ArrayList.Add, which returns the index of the new
		/// item.
		/// </summary>
		public int Add(ButtonMenuItem value) { return (base.Add((Object)value)); }
	}
}
