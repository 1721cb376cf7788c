// Stands in for the Google Analytics plugin's event builder (EventHitBuilder): each setter keeps its value and returns the builder.
public class EventHitBuilder
{
    public string Category { get; private set; }
    public string Action { get; private set; }
    public string Label { get; private set; }
    public long Value { get; private set; }

    public EventHitBuilder SetEventCategory(string category)
    {
        Category = category;
        return this;
    }

    public EventHitBuilder SetEventAction(string action)
    {
        Action = action;
        return this;
    }

    public EventHitBuilder SetEventLabel(string label)
    {
        Label = label;
        return this;
    }

    public EventHitBuilder SetEventValue(long value)
    {
        Value = value;
        return this;
    }

    public override string ToString()
    {
        return Category + "/" + Action + "/" + Label + "/" + Value;
    }
}
