/*
 * Names the two kinds of toolbar entry, button and spacer.
 */
using System.Windows.Forms;

namespace Fact.Controls
{
	internal enum ControlTypes
	{
		ButtonType,
		SpacerType
	}
}
