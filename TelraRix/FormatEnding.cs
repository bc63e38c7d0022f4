/*
 * Serializable definition that holds a format string and a HowOftens value, both read-write
 * properties with no checks, and gives itself a pipe-separated text form.
 */
using System;

namespace TelraRix
{
    [Serializable]
    public class FormatEnding : DefinitionBase
    {
        private HowOftens m_HowOften = default(HowOftens);

        public HowOftens HowOften
        {
            get
            {
                return this.m_HowOften;
            }
            set
            {
                this.m_HowOften = value;
            }
        }

        private string m_Format;

        public string Format
        {
            get
            {
                return this.m_Format;
            }
            set
            {
                this.m_Format = value;
            }
        }

        public override string ToString()
        {
            // Joins the format, DefinitionId and SeriesId, each followed by a pipe; HowOften is
            // left out. With Format "x" and ids that print as 3 and 7, the result is "x|3|7|".
            string[] parts = { this.Format, "|", this.DefinitionId.ToString(), "|", this.SeriesId.ToString(), "|" };
            return string.Concat(parts);
        }
    }
}
