/*
 * Holds the editable description of one toolbar entry: its kind, identifiers, line and position,
 * execution level, text, image and image name, tooltip, user data and hidden flag. Each value can
 * be read and replaced through its property after construction.
 */
using System;
using System.Drawing;

namespace Fact.Controls
{

	internal class ButtonInfo
	{
		private ControlTypes _type;
		private string _ControlID;
		private int _ID;
		private int _Line;
		private int _Position;
		private int _executionLevel;
		private string _text;
		private Image _image;
		private string _imageName;
		private string _toolTip;
		private object _userData;
		private bool _Hidden;

		/// <summary>
		/// Hidden has no parameter here, so a newly built entry starts with Hidden false until the
		/// setter changes it.
		/// </summary>
		public ButtonInfo(ControlTypes type, string ControlID, int ID, int line, int position, int executionLevel, string text, Image image, string imageName, string toolTip, object userData)
		{
			_type = type;
			_ControlID = ControlID;
			_ID = ID;
			_Line = line;
			_Position = position;
			_executionLevel = executionLevel;
			_text = text;
			_image = image;
			_imageName = imageName;
			_toolTip = toolTip;
			_userData = userData;
		}

		/// <summary>
		/// Copies every field, Hidden included, so the copy starts out identical to the source.
		/// Image and UserData are reference types, so both entries point to the same objects rather
		/// than to clones.
		/// </summary>
		public ButtonInfo(ButtonInfo butInfo)
		{
			_type = butInfo.Type;
			_ControlID = butInfo.ControlID;
			_ID = butInfo.ID;
			_Line = butInfo.Line;
			_Position = butInfo.Position;
			_executionLevel = butInfo.ExecutionLevel;
			_text = butInfo.Text;
			_image = butInfo.Image;
			_imageName = butInfo.ImageName;
			_toolTip = butInfo.ToolTip;
			_userData = butInfo.UserData;
			_Hidden = butInfo.Hidden;
		}

		/// <summary>
		/// Holds ButtonType or SpacerType, the two kinds an entry can have.
		/// </summary>
		public ControlTypes Type { get { return (_type); } set { _type = value; } }
		public string ControlID { get { return (_ControlID); } set { _ControlID = value; } }
		public int ID { get { return (_ID); } set { _ID = value; } }
		public int Line { get { return (_Line); } set { _Line = value; } }
		public int Position { get { return (_Position); } set { _Position = value; } }
		public int ExecutionLevel { get { return (_executionLevel); } set { _executionLevel = value; } }
		public string Text { get { return (_text); } set { _text = value; } }
		public Image Image { get { return (_image); } set { _image = value; } }
		public string ImageName { get { return (_imageName); } set { _imageName = value; } }
		public string ToolTip { get { return (_toolTip); } set { _toolTip = value; } }
		public object UserData { get { return (_userData); } set { _userData = value; } }
		public bool Hidden { get { return (_Hidden); } set { _Hidden = value; } }
	}
}
