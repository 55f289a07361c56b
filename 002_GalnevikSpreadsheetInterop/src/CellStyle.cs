namespace Galnevik.SpreadsheetInterop
{
    /// <summary>
    /// Stores style information about a range of cells.
    /// </summary>
    public class CellStyle
    {
        /// <summary>
        /// Defaults describe an unstyled cell: default number format, no background, no border,
        /// unlocked, with font and alignment left null.
        /// </summary>
        public CellStyle()
        {
            this.numberFormat = NumberFormats.Default;
            this.BackgroundColor = string.Empty;
            // A null Font is distinct from a default Font; the style helpers test for null before
            // deciding whether to create a font or change the existing one.
            this.Font = null; // Meaning: Calling application will decide the font
            this.Alignment = null;
            this.Border = Borders.None;
            this.Locked = false;
        }

        public enum NumberFormats
        {
            Default,
            Percent,
            Date,
            TwoDecimalPlaces,
            Integer,
            Integer_Percent
        }

        public enum Borders
        {
            None,
            DashedGray,
            TopSolidWhite,
            LeftRightBorder
        }

        private NumberFormats numberFormat;

        /// <summary>
        /// Gets or sets the cell's number format.
        /// </summary>
        public NumberFormats NumberFormat
        {
            get { return this.numberFormat; }
            set { this.numberFormat = value; }
        }

        public Alignment Alignment { get; set; }

        public Font Font { get; set; }

        /// <summary>
        /// Gets or sets the cell's background color.
        /// </summary>
        public string BackgroundColor { get; set; }

        public Borders Border { get; set; }

        /// <summary>
        /// Gets or sets the cell's locked status
        /// </summary>
        public bool Locked { get; set; }

        /// <summary>
        /// Creates a copy of the style; the font is copied, the alignment is shared.
        /// </summary>
        public CellStyle Clone()
        {
            var clone = new CellStyle();
            // Alignment stays a shared reference, so a change made through the clone's Alignment
            // also changes the source style.
            clone.Alignment = this.Alignment;
            clone.BackgroundColor = this.BackgroundColor;
            clone.Border = this.Border;
            if (this.Font != null)
            {
                // The font is copied field by field so that setting Bold or Italic on the clone
                // leaves the source style unchanged; the helpers that derive "_Bold" or "_Italic"
                // styles depend on this.
                clone.Font = new Font() { Bold = this.Font.Bold, Color = this.Font.Color, Italic = this.Font.Italic, Size = this.Font.Size };
            }
            clone.Locked = this.Locked;
            clone.NumberFormat = this.NumberFormat;
            return clone;
        }
    }

    public class Alignment
    {
        public enum HorizontalAlignment
        {
            None,
            Justify,
        }

        public HorizontalAlignment Horizontal { get; set; }

        public bool WrapText { get; set; }
    }

    public class Font
    {
        public Font()
        {
            this.Bold = false;
            this.Italic = false;
            this.Color = string.Empty;
            // -1 stands for a size that has not been set.
            this.Size = -1;
        }

        /// <summary>
        /// Whether the text is bolded.
        /// </summary>
        public bool Bold { get; set; }

        /// <summary>
        /// Whether the text is italicized.
        /// </summary>
        public bool Italic { get; set; }

        /// <summary>
        /// The RGB color of the text, in hexadecimal format.
        /// </summary>
        public string Color { get; set; }

        public decimal Size { get; set; }
    }
}
