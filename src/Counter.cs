/// <summary>
/// Adds up a quantity (such as distance run) while it is counting and reports when it has passed
/// its condition. It starts stopped: StartCount begins counting, StopCount ends it.
/// </summary>
public class Counter
{
    public Counter(float _condition)
    {
        Reset(_condition);
    }

    /// <summary> 目标值 </summary>
    public float Condition { get; private set; }

    /// <summary> 当前累计值 </summary>
    public float CounterObj { get; private set; }

    /// <summary> True while not counting. </summary>
    public bool CountEnd { get; private set; }

    /// <summary>
    /// Clears the count and sets a new condition; the counter stays stopped until StartCount.
    /// </summary>
    public void Reset(float _condition)
    {
        Condition = _condition;
        CounterObj = 0f;
        CountEnd = true;
    }

    public void StartCount()
    {
        CountEnd = false;
    }

    public void StopCount()
    {
        CountEnd = true;
    }

    public void Update(float _delta)
    {
        if (!CountEnd)
        {
            CounterObj += _delta;
        }
    }
}
