/// <summary>
/// A plain int held as a value: balances, collection counts and run totals. It converts both
/// ways with int, so arithmetic goes through int; the default value is 0.
/// </summary>
public struct Int
{
    private int value;

    public Int(int _value)
    {
        this.value = _value;
    }

    public static implicit operator int(Int _int)
    {
        return _int.value;
    }

    public static implicit operator Int(int _value)
    {
        return new Int(_value);
    }

    public override string ToString()
    {
        return this.value.ToString();
    }
}
