/*
 * Declares the handler signature for configuration-change notifications, which carry plain
 * EventArgs.
 */
using System;

namespace Fact.Controls
{
	public delegate void ConfigurationChangedHandler(object sender, EventArgs e);
}
