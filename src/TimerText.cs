/*
 * Text label that rewrites itself with the formatted span whenever timer is assigned.
 */
using System;
using TMPro;

public class TimerText : TextMeshProUGUI
{
    TimeSpan _timer;

    public int positions = 3;

    public TimeSpan timer
    {
        get { return _timer; }
        set
        {
            _timer = value;
            this.SetText(_timer.ToSimpleString(positions));
        }
    }
}
