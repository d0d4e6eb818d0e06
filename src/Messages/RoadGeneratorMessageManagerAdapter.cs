using torneTec.ModelDesk.BaseLibraries.FrameSupport;

namespace torneTec.ModelDesk.RoadGenerator.Messages
{
    /// <summary>
    /// Hands the road generator's messages to the host's message handler.
    /// </summary>
    public class RoadGeneratorMessageManagerAdapter
    {
        public static RoadGeneratorMessageManagerAdapter Instance { get; } = new RoadGeneratorMessageManagerAdapter();

        private RoadGeneratorMessageManagerAdapter()
        {
        }

        /// <summary>
        /// Returns the host's answer; defaultResult is the answer when the user is not asked.
        /// </summary>
        public MessageHandler.DialogResultCode Submit(RoadGeneratorMessage message, MessageHandler.DialogResultCode defaultResult = MessageHandler.DialogResultCode.OK)
        {
            return MessageHandler.Show(message.Text, defaultResult);
        }
    }
}
