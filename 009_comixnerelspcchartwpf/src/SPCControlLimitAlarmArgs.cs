using System;

namespace com.ixnerel.spcchartwpf
{
    /// <summary>
    /// This delegate is invoked whenever an alarm event occurs (usually when a control limit is exceeded.
    /// </summary>
    public delegate void SPCControlLimitAlarmEventDelegate(Object sender, SPCControlLimitAlarmArgs e);
}
