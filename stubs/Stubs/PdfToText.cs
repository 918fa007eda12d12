/*
 * Stand-in for the PdfToText library (served by no registry), with only the member that
 * File2TxtConverter calls. It hands the PDF on to PdfPig and keeps each page's lines.
 */
using System.IO;
using System.Text;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.DocumentLayoutAnalysis.TextExtractor;

namespace PdfToText
{
    public class PDFParser
    {
        public bool ExtractText(string inFileName, string outFileName)
        {
            StringBuilder text = new StringBuilder();
            using (PdfDocument document = PdfDocument.Open(inFileName))
            {
                foreach (Page page in document.GetPages())
                {
                    text.AppendLine(ContentOrderTextExtractor.GetText(page));
                }
            }
            File.WriteAllText(outFileName, text.ToString());
            return true;
        }
    }
}
