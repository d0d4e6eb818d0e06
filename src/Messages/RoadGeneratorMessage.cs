namespace torneTec.ModelDesk.RoadGenerator.Messages
{
    /// <summary>
    /// A message of the road generator to the user.
    /// </summary>
    public abstract class RoadGeneratorMessage
    {
        public abstract string Text { get; }
    }

    public class GUI_LAYOUT_NOT_LOADED : RoadGeneratorMessage
    {
        public override string Text => "The saved layout could not be loaded; the default layout is shown.";
    }
}
