// Stand-in for ScottPlot.Control (in early ScottPlot 5.0, not in 5.1.59): which axes an action must leave alone.
namespace ScottPlot.Control;

public readonly struct LockedAxes(bool x, bool y)
{
    public bool X { get; } = x;

    public bool Y { get; } = y;
}
