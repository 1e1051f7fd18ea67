// Stand-in for Unity UI (UnityEngine.UI): shows a string; it keeps its values, nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        [SerializeField]
        protected string m_Text = string.Empty;

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }

        public Font font { get; set; }

        public int fontSize { get; set; } = 14;

        public bool alignByGeometry { get; set; }

        public TextAnchor alignment { get; set; }

        public FontStyle fontStyle { get; set; }

        public bool resizeTextForBestFit { get; set; }

        public int resizeTextMinSize { get; set; } = 10;

        public int resizeTextMaxSize { get; set; } = 40;

        public HorizontalWrapMode horizontalOverflow { get; set; }

        public VerticalWrapMode verticalOverflow { get; set; }
    }
}
