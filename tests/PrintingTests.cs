/*
 * Tests the printing classes against a registry that describes two printers and against
 * printout.txt. That file logs, line by line, each STARTDOC, PAGE, drawing call and end or abort
 * sent to the printer. The helpers build a PrintDocument whose PrintPage handler draws through
 * SymbolGraphics, read the log back and save a small bitmap file. Each test asserts either
 * settings read from the registry or the exact log lines its drawing produces, including refusals
 * to draw outside the page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Xml;
using Symbol;
using Symbol.Exceptions;
using Symbol.Printing;
using Xunit;

namespace Tests
{
    public class PrintingTests : IDisposable
    {
        private readonly StubDir dir = new StubDir();
        /// <summary>
        /// Key + "1" holds the default printer's DeviceName, and Key + "\\" + name holds each
        /// printer's settings, fonts and page size.
        /// </summary>
        private const string Key = "[HKEY_LOCAL_MACHINE\\Drivers\\BuiltIn\\SymPrint";

        /// <summary>
        /// Dword values are hexadecimal, and the tests' expected numbers follow from them. Under
        /// Label1's Fonts key, the empty-named value names Bold as the default font. Receipt2 has
        /// zero vertical values, no PageSize key and a single font.
        /// </summary>
        public PrintingTests()
        {
            // The printer list is enumerated once per process: every test sees the same two printers.
            dir.Registry(Key + "1]\n\"DeviceName\"=\"Label1\"\n" +
                Key + "\\Label1]\n\"HORZRES\"=dword:340\n\"VERTRES\"=dword:258\n\"HORZSIZE\"=dword:68\n\"VERTSIZE\"=dword:4c\n" +
                "\"TEXTCAPS\"=dword:7\n\"LINECAPS\"=dword:2\n\"POLYGONALCAPS\"=dword:1\n\"CURVECAPS\"=dword:0\n\"RASTERCAPS\"=dword:1\n" +
                "\"CAPIVersion\"=dword:20005\n\"PDDVersion\"=dword:3\n\"MDDVersion\"=dword:4\n\"TLDVersion\"=dword:5\n" +
                Key + "\\Label1\\PageSize]\n\"Height\"=dword:96\n" +
                Key + "\\Label1\\Fonts]\n\"\"=\"Bold\"\n" +
                Key + "\\Label1\\Fonts\\Small]\n\"Height\"=dword:c\n\"Width\"=dword:6\n\"FaceName\"=\"Courier\"\n" +
                Key + "\\Label1\\Fonts\\Bold]\n\"Height\"=dword:18\n\"Width\"=dword:0\n\"FaceName\"=\"Swiss\"\n\"Weight\"=dword:2bc\n\"Family\"=dword:20\n" +
                Key + "\\Receipt2]\n\"HORZRES\"=dword:180\n\"VERTRES\"=dword:0\n\"HORZSIZE\"=dword:30\n\"VERTSIZE\"=dword:0\n" +
                Key + "\\Receipt2\\Fonts\\Mono]\n\"Height\"=dword:10\n\"Width\"=dword:8\n\"FaceName\"=\"Courier\"\n\"Family\"=dword:30\n");
        }

        public void Dispose()
        {
            dir.Dispose();
        }

        /// <summary>
        /// Returns every line logged so far, or an empty array before anything has printed; lines
        /// accumulate across all documents printed in the same test.
        /// </summary>
        private string[] Printout()
        {
            string path = Path.Combine(dir.Path, "printout.txt");
            return File.Exists(path) ? File.ReadAllLines(path) : new string[0];
        }

        /// <summary>
        /// Wraps the drawing action as the first PrintPage handler; handlers a test adds afterwards
        /// run after it. A new document targets the default printer, Label1.
        /// </summary>
        private static PrintDocument Document(Action<SymbolGraphics> page)
        {
            PrintDocument doc = new PrintDocument();
            doc.PrintPage += (s, e) => page(e.SymbolGraphics);
            return doc;
        }

        /// <summary>
        /// Makes a 10x2 white bitmap with black pixels at (0,0) and (9,1), saves it as logo.bmp and
        /// returns the path, with the Bitmap through bmp.
        /// </summary>
        private string BitmapFile(out Bitmap bmp)
        {
            bmp = new Bitmap(10, 2);
            using (Graphics g = Graphics.FromImage(bmp))
                g.Clear(Color.White);
            bmp.SetPixel(0, 0, Color.Black);
            bmp.SetPixel(9, 1, Color.Black);
            string file = Path.Combine(dir.Path, "logo.bmp");
            bmp.Save(file, ImageFormat.Bmp);
            return file;
        }

        [Fact]
        public void InstalledPrintersAreListed()
        {
            // Label1 is named by the DeviceName value and Receipt2 by its own settings key; both
            // lists keep that order.
            Assert.Equal(new[] { "Label1", "Receipt2" }, PrinterSettings.InstalledPrinters.Cast<string>());
            Assert.Equal(new[] { "Label1", "Receipt2" }, PrinterSettings.AvailableDevices.Select(d => d.DeviceName));
        }

        [Fact]
        public void SettingsOfTheDefaultAndOfANamedPrinter()
        {
            PrinterSettings settings = new PrinterSettings();
            // A new PrinterSettings selects the default printer, Label1.
            Assert.True(settings.IsValid && settings.IsDefaultPrinter);
            Assert.Equal("Label1", settings.PrinterName);
            // CAPIVersion dword 20005 hexadecimal reads back as the decimal string 131077.
            Assert.Equal("131077", settings.Versions.CAPIVersion);
            Assert.Equal("3 4 5", settings.Versions.PDDVersion + " " + settings.Versions.MDDVersion + " " + settings.Versions.TLDVersion);
            Assert.NotNull(settings.Versions.AssemblyVersion);
            // The capability dwords are returned as plain numbers, in the order text, line,
            // polygon, curve, raster.
            Assert.Equal(new[] { 7, 2, 1, 0, 1 }, new[] { settings.Capacities.TextCaps, settings.Capacities.LineCaps,
                settings.Capacities.PolygonalCaps, settings.Capacities.CurveCaps, settings.Capacities.RasterCaps });
            // The registry PageSize Height overrides VERTSIZE; the width is HORZSIZE.
            Assert.Equal(new[] { 104, 150 }, new[] { settings.PaperSizes[0].Width, settings.PaperSizes[0].Height });
            // HORZSIZE 68 hexadecimal gives the paper width 104, and PageSize Height 96 gives 150.
            // The resolution is HORZRES by VERTRES, 340 and 258 hexadecimal, so 832 by 600.
            Assert.Equal(new[] { 832, 600 }, new[] { settings.PrinterResolutions[0].X, settings.PrinterResolutions[0].Y });

            // Setting PrinterName re-reads the settings for that printer; Receipt2 is valid but is
            // not the default.
            settings.PrinterName = "Receipt2";
            Assert.True(settings.IsValid);
            Assert.False(settings.IsDefaultPrinter);
            // Receipt2 has HORZSIZE 30, that is 48, and VERTSIZE 0 with no PageSize key, so its
            // paper height is 0. Its HORZRES of 180 gives 384.
            Assert.Equal(new[] { 48, 0 }, new[] { settings.PaperSizes[0].Width, settings.PaperSizes[0].Height });
            Assert.Equal(384, settings.PrinterResolutions[0].X);

            // An unknown name makes the settings invalid, and the registry-derived properties then
            // return null.
            settings.PrinterName = "Missing";
            Assert.False(settings.IsValid);
            Assert.Null(settings.PaperSizes);
            Assert.Null(settings.DefaultFont);
        }

        [Fact]
        public void SupportedAndDefaultFonts()
        {
            PrinterSettings settings = new PrinterSettings();
            // Fonts come in registry order, with hexadecimal heights and widths: Small is c by 6,
            // giving 12x6, and Bold is 18 by 0, giving 24x0.
            SymbolFont[] fonts = settings.SupportedFonts;
            Assert.Equal(new[] { "Small:Courier:12x6", "Bold:Swiss:24x0" }, fonts.Select(f => f.Name + ":" + f.FaceName + ":" + f.Height + "x" + f.Width));
            // Family dword 20 reads as SWISS, and Weight 2bc is 700.
            Assert.Equal(SymbolFontFamilies.SWISS, fonts[1].Family);
            // DefaultFont is the font named by the empty-named value under Fonts, here Bold, and
            // equals the matching SupportedFonts entry.
            Assert.Equal(fonts[1], settings.DefaultFont);
            Assert.Equal(700, settings.DefaultFont.Weight);

            // Without a default font in the registry, the printer's own default comes from the driver.
            settings.PrinterName = "Receipt2";
            SymbolFont font = settings.DefaultFont;
            Assert.Equal("Mono:Courier:16x8", font.Name + ":" + font.FaceName + ":" + font.Height + "x" + font.Width);
            // Family dword 30 reads as MODERN.
            Assert.Equal(SymbolFontFamilies.MODERN, font.Family);
        }

        [Fact]
        public void DocumentPrintsTwoPages()
        {
            List<string> log = new List<string>();
            SymbolFont font = new SymbolFont(12, 6, "Courier");
            // Each page draws the same text once, so two pages give two TEXT lines.
            PrintDocument doc = Document(g => g.DrawString("Page", font, Brushes.Black, new RectangleF(10, 10, 100, 20)));
            doc.BeginPrint += (s, e) => log.Add("begin");
            // HasMorePages follows the log length. After begin and the first page the count is 2,
            // so another page follows; after the second page it is 3, and printing ends.
            doc.PrintPage += (s, e) => { log.Add("page"); e.HasMorePages = log.Count < 3; };
            // EndPrint runs on a normal finish too, with Cancel false.
            doc.EndPrint += (s, e) => log.Add("end " + e.Cancel);
            doc.Print();
            Assert.Equal(new[] { "begin", "page", "page", "end False" }, log);
            string[] lines = Printout();
            // Pages are numbered from 1, and each PAGE is closed by a matching ENDPAGE before
            // ENDDOC.
            Assert.Equal(new[] { "STARTDOC Label1", "PAGE 1", "ENDPAGE 1", "PAGE 2", "ENDPAGE 2", "ENDDOC" }, lines.Where(l => !l.StartsWith("TEXT")));
            Assert.Equal(2, lines.Count(l => l.StartsWith("TEXT") && l.EndsWith("\"Page\"")));
        }

        [Fact]
        public void CancelledPrintIsAborted()
        {
            bool endCancel = false;
            PrintDocument doc = Document(g => { });
            // Cancelling in BeginPrint opens the document and aborts it without printing any page,
            // and then Print throws.
            doc.BeginPrint += (s, e) => e.Cancel = true;
            // EndPrint still runs after the cancel and sees Cancel set.
            doc.EndPrint += (s, e) => endCancel = e.Cancel;
            OperationFailureException x = Assert.Throws<OperationFailureException>(() => doc.Print());
            Assert.Equal("Print Cancelled", x.Message);
            Assert.True(endCancel);
            Assert.Equal(new[] { "STARTDOC Label1", "ABORTDOC" }, Printout());

            // A page cancelled by its handler is still printed, and no further page follows.
            doc = Document(g => { });
            // This handler runs after the empty drawing handler; despite HasMorePages being true,
            // the cancel ends the document after page 1.
            doc.PrintPage += (s, e) => { e.Cancel = true; e.HasMorePages = true; };
            Assert.Throws<OperationFailureException>(() => doc.Print());
            // The first document's two lines are still there, because Printout reads the same file
            // for the whole test.
            Assert.Equal(new[] { "STARTDOC Label1", "ABORTDOC", "STARTDOC Label1", "PAGE 1", "ENDPAGE 1", "ABORTDOC" }, Printout());
        }

        [Fact]
        public void DrawStringWithFontAndFlags()
        {
            // A System.Drawing Font is logged by name and point size: height 10, width 0, italic
            // 1, and weight 0 when not bold.
            Font font = new Font(FontFamily.GenericMonospace, 10, FontStyle.Italic);
            SymbolFont symbolFont = new SymbolFont(24, 12, "Swiss") { Weight = 700, Underline = true };
            Font bold = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Bold);
            Document(g =>
            {
                // Drawn before Hello, yet expected after it below, where the lines follow the top
                // edges y 10, 40 and 80.
                g.DrawString("World", symbolFont, Brushes.Black, new RectangleF(10, 40, 200, 30), FormatFlags.RIGHT);
                g.DrawString("Hello", font, Brushes.Black, new RectangleF(10, 10, 100, 20), FormatFlags.CENTER);
                g.DrawString("Bold", bold, Brushes.Black, new RectangleF(10, 80, 100, 20));
            }).Print();
            // Rectangles are logged as left,top,right,bottom, so (10,10,100,20) becomes
            // 10,10,110,30. Format is 0 without flags, 1 for CENTER and 2 for RIGHT.
            string[] lines = Printout();
            Assert.Equal("TEXT 10,10,110,30 font=\"" + font.Name + "\" height=10 width=0 weight=0 italic=1 underline=0 strikeout=0 family=0 format=1 \"Hello\"", lines[2]);
            Assert.Equal("TEXT 10,40,210,70 font=\"Swiss\" height=24 width=12 weight=700 italic=0 underline=1 strikeout=0 family=0 format=2 \"World\"", lines[3]);
            // A bold Font is logged with weight 700, like the SymbolFont whose weight is set
            // explicitly.
            Assert.Equal("TEXT 10,80,110,100 font=\"" + bold.Name + "\" height=8 width=0 weight=700 italic=0 underline=0 strikeout=0 family=0 format=0 \"Bold\"", lines[4]);
        }

        [Fact]
        public void DrawLineAndPolygonWithPens()
        {
            Document(g =>
            {
                // The polygon is logged as a closed polyline: its first point 10,10 is repeated at
                // the end.
                g.DrawPolygon(new SymbolPen(Color.Black, 3), new[] { new Point(10, 10), new Point(40, 10), new Point(40, 40) });
                // A plain Pen is logged with width 1.
                g.DrawLine(new Pen(Color.Black), 1, 1, 50, 1);
                g.DrawLine(new SymbolPen(Color.Black, 2), new Point(5, 60), new Point(5, 90));
            }).Print();
            // The line at y 1 is expected before the polygon at y 10, although it is drawn second.
            Assert.Equal(new[] { "POLYLINE pen=1 1,1 50,1", "POLYLINE pen=3 10,10 40,10 40,40 10,10", "POLYLINE pen=2 5,60 5,90" },
                Printout().Where(l => l.StartsWith("POLYLINE")));
        }

        [Fact]
        public void DrawBarCodes()
        {
            // Flags holds the integer value of BARCODE_SUPPRESS_LABEL_TEXT; with this overload the
            // info's width and ratio appear in the log.
            BarCodeInfo info = new BarCodeInfo { Angle = 90, Flags = (int)BarCodeFlags.BARCODE_SUPPRESS_LABEL_TEXT, NarrowBarWidth = 2, RatioWideToNarrow = 2.5f };
            Document(g =>
            {
                // Without a BarCodeInfo the log shows flags=0, angle=0 and info=none.
                g.DrawBarCode(BarCodeTypes.CODE128, "12345", new RectangleF(10, 10, 200, 50), "12345", new RectangleF(10, 70, 200, 20));
                // An empty label rectangle is logged as labelrect=none.
                g.DrawBarCode(BarCodeTypes.PDF417, info, "ABC", new RectangleF(10, 100, 100, 100), "", RectangleF.Empty);
            }).Print();
            string[] lines = Printout();
            Assert.Equal("BARCODE type=6 flags=0 angle=0 rect=10,10,210,60 info=none data=\"12345\" label=\"12345\" labelrect=10,70,210,90", lines[2]);
            // Only the start and end are checked, since the info text runs on past width and
            // ratio.
            Assert.StartsWith("BARCODE type=11 flags=4 angle=90 rect=10,100,110,200 info=width=2,ratio=2.5,", lines[3]);
            Assert.EndsWith("data=\"ABC\" label=\"\" labelrect=none", lines[3]);
        }

        [Fact]
        public void DrawImageAndBitmapFile()
        {
            Bitmap bmp;
            string file = BitmapFile(out bmp);
            Document(g =>
            {
                // DrawImage takes the Bitmap and DrawBitmap the saved file; with width and height
                // 0, the file's own size, 10x2, is logged.
                g.DrawImage(bmp, 5, 5);
                g.DrawBitmap(file, 20, 20, 0, 0);
            }).Print();
            // Each bitmap row is logged with '#' for black and '.' for white, matching the pixels
            // at (0,0) and (9,1).
            string[] rows = { " #.........", " .........#" };
            // Skip(2) passes over STARTDOC and PAGE 1.
            Assert.Equal(new[] { "BITMAP 5,5 10x2 rop=CC0020", rows[0], rows[1], "BITMAP 20,20 10x2 rop=CC0020", rows[0], rows[1] },
                Printout().Skip(2).Take(6));
        }

        [Fact]
        public void PrintToFileWritesTheDrawingCallsAsXml()
        {
            Bitmap bmp;
            string file = BitmapFile(out bmp);
            string xml = Path.Combine(dir.Path, "out.xml");
            PrintDocument doc = Document(g =>
            {
                g.DrawString("Hi", new SymbolFont(12, 6, "Courier"), Brushes.Black, new RectangleF(10, 10, 50, 20));
                g.DrawLine(new SymbolPen(Color.Black, 2), 1, 40, 50, 40);
                g.DrawBarCode(BarCodeTypes.EAN13, "4006381333931", new RectangleF(10, 50, 100, 40), "", RectangleF.Empty);
                g.DrawImage(bmp, 10, 100);
                g.DrawBitmap(file, 30, 100, 10, 2);
            });
            doc.DocumentName = "Doc";
            // PrintToFile sends the drawing calls to the XML file instead, so printout.txt stays
            // empty.
            doc.PrinterSettings.PrintToFile = true;
            doc.PrinterSettings.PrintToFileName = xml;
            doc.Print();
            Assert.Empty(Printout());
            XmlDocument x = new XmlDocument();
            x.Load(xml);
            Assert.Equal("Doc", x.DocumentElement.GetAttribute("Name"));
            // Each drawing call becomes one child element of PAGE, in call order.
            XmlNodeList cmds = x.SelectNodes("/PrintDocument/PAGE/*");
            Assert.Equal(new[] { "TEXT", "POLYLINE", "BARCODE", "BITMAP", "BITMAP" }, cmds.Cast<XmlElement>().Select(e => e.Name));
            Assert.Equal("Hi", ((XmlElement)cmds[0]).GetAttribute("Data"));
            // The line's endpoints are written as Point children, in order.
            Assert.Equal("1,40 50,40", string.Join(" ", cmds[1].SelectNodes("Point").Cast<XmlNode>().Select(n => n.InnerText)));
            Assert.Equal("4006381333931", ((XmlElement)cmds[2]).GetAttribute("Data"));
            // The Bitmap's 1-bit rows are written; a bitmap file's pixels stay with the printer.
            Assert.Equal(new byte[] { 0x80, 0, 0, 0, 0, 0x40, 0, 0 }, Convert.FromBase64String(cmds[3].SelectSingleNode("Data").InnerText));
            Assert.Equal("0", ((XmlElement)cmds[4].SelectSingleNode("Data")).GetAttribute("NumBytes"));
        }

        [Fact]
        public void DrawOutsideThePageIsRefused()
        {
            List<string> refused = new List<string>();
            // Each attempted draw records ok, or the exception message followed by whether its
            // Result equals SYMBOLIC_INVALID_PARAMETER.
            Action<Action> tryDraw = a => { try { a(); refused.Add("ok"); } catch (OperationFailureException e) { refused.Add(e.Message + " " + (e.Result == (int)Results.SYMBOLIC_INVALID_PARAMETER)); } };
            SymbolPen pen = new SymbolPen(Color.Black, 1);
            Document(g =>
            {
                tryDraw(() => g.DrawLine(pen, 1, 1, 833, 601));                        // points may reach origin + resolution
                tryDraw(() => g.DrawLine(pen, 0, 1, 10, 1));                           // left of the origin
                // 834 is one past the last allowed x, which is 1 + 832.
                tryDraw(() => g.DrawLine(pen, 1, 1, 834, 1));
                // The text rectangle reaches x 840, past 833.
                tryDraw(() => g.DrawString("x", new SymbolFont(12, 6, "Courier"), Brushes.Black, new RectangleF(800, 1, 40, 20)));
                // A single point is too few for a polygon.
                tryDraw(() => g.DrawPolygon(pen, new[] { new Point(5, 5) }));
            }).Print();
            Assert.Equal(new[] { "ok", "Out of page range True", "Out of page range True", "Out of page range True", "No enough points to draw a polygon True" }, refused);

            // Unhandled in the page handler, the refusal aborts the document.
            OperationFailureException x = Assert.Throws<OperationFailureException>(() => Document(g => g.DrawImage(new Bitmap(10, 10), 830, 10)).Print());
            // The 10-pixel-wide image at x 830 ends past 833, so the exception leaves the page
            // handler and Print aborts the document.
            Assert.Equal("Out of page range", x.Message);
            // Skip(5) passes over the first document's STARTDOC, PAGE 1, its one accepted
            // POLYLINE, ENDPAGE 1 and ENDDOC.
            Assert.Equal(new[] { "STARTDOC Label1", "ABORTDOC" }, Printout().Skip(5));

            PrintDocument none = Document(g => { });
            none.PrinterSettings.PrinterName = "Missing";
            Assert.Equal("No valid printer seleted", Assert.Throws<OperationFailureException>(() => none.Print()).Message);
        }
    }
}
