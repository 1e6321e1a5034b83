/*
 * Builds the help site's navigation and links from a structure XML file and the query string.
 * Page_Load first calls GetCmds, which copies lang, fs, af and cp into fields and notes redir,
 * then maps the XML path and streams the file. A single reused Chapter collects the fields of one
 * Chapter element, and each collected chapter is flushed to GenerateMenupoint when the next one
 * starts. ElementList, GenerateLink, GenerateURLFile and GetVirtualRelPath read the fields that
 * Page_Load fills, including the mapped path and sVirtualRelPath, so they give the intended output
 * only after Page_Load has run. Every link has the shape
 * /relpath/URL_lang.aspx?lang=..&fs=..&af=..&cp=.., which carries the query state on to the next
 * page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;

namespace CCHelp
{
    public partial class SiteMaster : System.Web.UI.MasterPage
    {
        /// <summary>
        /// Base name of the current page, taken from the af parameter; GenerateURLFile uses it to
        /// rebuild links to this page.
        /// </summary>
        private String sFile          = "";
        /// <summary>
        /// Chooses which Title elements are read and is appended to every target file name, for
        /// example Memos becomes Memos_en-US.aspx.
        /// </summary>
        private String sLang          = "en-US";
        private String sFS            = "I";
        /// <summary>
        /// Comma-separated chapter IDs from cp; only chapters listed here get menu items, and each
        /// ID is repeated as its own cp parameter in generated links.
        /// </summary>
        private String sChapterIDList = "";
        /// <summary>
        /// Relative until Page_Load maps it to a physical path; GenerateURLFile with "st" replaces
        /// it for later reads in the same request.
        /// </summary>
        private String sStructureXML  = "CCHelp.xml";
        /// <summary>
        /// Filled from the Para element whose Key is RelPath; when empty, links start directly at
        /// the site root.
        /// </summary>
        private String sVirtualRelPath = ""; 
         
        protected void Page_Load(object sender, EventArgs e)
        {
            GetCmds();                        
            sStructureXML = this.MapPath(sStructureXML);

            Chapter NextChapter = new Chapter();
            try
            {
                using (XmlReader Reader = XmlReader.Create(sStructureXML))
                {
                    while (Reader.Read())
                    {
                        // Empty elements are skipped so that ReadString below always reads an
                        // element that has content.
                        if (Reader.IsStartElement() && !Reader.IsEmptyElement)
                        {
                            if (Reader.Name.Equals("Para") && Reader.GetAttribute("Key").Equals("RelPath"))
                            {
                                sVirtualRelPath = Reader.ReadString();
                            }
                            // A new Chapter start means the previous one is complete, so it is
                            // flushed before its ID is overwritten; the first flush has an empty
                            // title and is ignored.
                            if (Reader.Name.Equals("Chapter"))
                            {
                                GenerateMenupoint(NextChapter);
                                NextChapter.sID = Reader.GetAttribute("ID");
                            }
                            // Titles in other languages are ignored, so a chapter without a title
                            // in sLang never gets a menu item.
                            if (Reader.Name.Equals("Title") && Reader.GetAttribute("Lang").Equals(sLang))
                            {
                                NextChapter.sTitle = Reader.ReadString();
                            }
                            if (Reader.Name.Equals("URL"))
                            {
                                NextChapter.sURL = Reader.ReadString();
                            }
                            if (Reader.Name.Equals("Paragraph"))
                            {
                                NextChapter.sParagraph = Reader.ReadString();
                            }
                        }
                    }
                    // The last chapter has no following Chapter start, so it is flushed once the
                    // whole document has been read.
                    GenerateMenupoint(NextChapter);
                }
            }
            catch (System.IO.FileNotFoundException )
            {
                this.Response.Write("Structure XML not found");
            }
        }

        private void GenerateMenupoint(Chapter NextChapter)
        {
            if (NextChapter.sTitle.Length == 0)
            {
                return;
            }

            bool IsInList = false;
            // An empty list splits into one empty string, which still emits a single "&cp=" with
            // no value.
            var split = sChapterIDList.Split(',');
            foreach (String sID in split)
            {
                if (NextChapter.sID.Equals(sID))
                {
                    IsInList = true;
                }
            }
            if (!IsInList)
            {
                NextChapter.ResetChapter();
                return;
            }

            MenuItem Item = new MenuItem(NextChapter.sTitle);
            Item.NavigateUrl = "~/";
            Item.NavigateUrl += NextChapter.sURL;
            Item.NavigateUrl = Item.NavigateUrl + "_" + sLang;
            Item.NavigateUrl = Item.NavigateUrl + ".aspx?lang=" + sLang;
            Item.NavigateUrl = Item.NavigateUrl + "&fs=" + sFS;
            Item.NavigateUrl = Item.NavigateUrl + "&af=" + NextChapter.sURL;
            foreach (String sID in split)
            {
                Item.NavigateUrl = Item.NavigateUrl + "&cp=" + sID;
            }
            this.NavMenu.Items.Add(Item);
            NextChapter.ResetChapter();
            // Response.Redirect(string) ends the response, so with redir the first listed chapter
            // that has a title becomes the destination and later chapters are not processed.
            if (bRedirect)
            {
                this.Response.Redirect(Item.NavigateUrl);
            }
        }

        private bool bRedirect = false; 
        /// <summary>
        /// Reads the known query keys and removes double quotes from their values; unknown keys are
        /// ignored. A repeated cp key comes back joined with commas, so "cp=3&amp;cp=5" yields
        /// "3,5", which matches how the links write it.
        /// </summary>
        public void GetCmds()
        {
            if (this.Request.QueryString.HasKeys())
            {
                foreach (String sKey in this.Request.QueryString.Keys)
                {
                    // A value without a name, as in "?x", appears in Keys as a null key.
                    if (sKey != null)
                    {
                        if (sKey.Equals("lang"))
                        {
                            sLang = this.Request.QueryString[sKey].ToString();
                            // Strip '"'-Chars. This will only happen when the parameter is clearly
                            // injected by some HTTP-Headers
                            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex("\"");
                            sLang = r.Replace(sLang, "");
                        }
                        if (sKey.Equals("fs"))
                        {
                            sFS = this.Request.QueryString[sKey].ToString();
                            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex("\"");
                            sFS = r.Replace(sFS, "");
                        }
                        if (sKey.Equals("af"))
                        {
                            sFile = this.Request.QueryString[sKey].ToString();
                            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex("\"");
                            sFile = r.Replace(sFile, "");
                        }
                        if (sKey.Equals("cp"))
                        {
                            sChapterIDList = this.Request.QueryString[sKey].ToString();
                            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex("\"");
                            sChapterIDList = r.Replace(sChapterIDList, "");
                        }
                        // Only the presence of redir matters; its value is never read.
                        if (sKey.Equals("redir"))
                        {
                            bRedirect = true;
                        }
                    }
                }
            }
             
        }

        /// <summary>
        /// Streams the structure XML again and writes sPrefix, a link and sSuffix for each chapter
        /// inside the Group whose ID equals sGroupname. A chapter is written when the next Chapter
        /// or Group starts, or when the document ends.
        /// </summary>
        public void ElementList(String sGroupname, String sPrefix, String sSuffix)
        {
            bool IsInGroup = false;

            Chapter NextChapter = new Chapter();
            try
            {
                using (XmlReader Reader = XmlReader.Create(sStructureXML))
                {
                    while (Reader.Read())
                    {
                        if (Reader.IsStartElement() && !Reader.IsEmptyElement)
                        {
                            if (Reader.Name.Equals("Group"))
                            {
                                // Leaving a matching group flushes its last pending chapter before
                                // the group flag is recomputed.
                                if (IsInGroup)
                                {
                                    this.Response.Write(sPrefix);
                                    GenerateLink(NextChapter);
                                    this.Response.Write(sSuffix);
                                    NextChapter.ResetChapter();
                                }
                                IsInGroup = false;
                                if (Reader.GetAttribute("ID").Equals(sGroupname))
                                {
                                    IsInGroup = true;
                                }
                                // Whatever was collected before this Group, such as a chapter of a
                                // group that did not match, is discarded.
                                NextChapter.ResetChapter();
                            }
                            if (Reader.Name.Equals("Chapter"))
                            {
                                // Chapters without a title in sLang are skipped rather than
                                // written as empty links.
                                if (IsInGroup && NextChapter.sTitle.Length > 0)
                                {
                                    this.Response.Write(sPrefix);
                                    GenerateLink(NextChapter);
                                    this.Response.Write(sSuffix);
                                    NextChapter.ResetChapter();
                                }
                                NextChapter.sID = Reader.GetAttribute("ID");
                            }
                            if (Reader.Name.Equals("Title") && Reader.GetAttribute("Lang").Equals(sLang))
                            {
                                NextChapter.sTitle = Reader.ReadString();
                            }
                            if (Reader.Name.Equals("URL"))
                            {
                                NextChapter.sURL = Reader.ReadString();
                            }
                            if (Reader.Name.Equals("Paragraph"))
                            {
                                NextChapter.sParagraph = Reader.ReadString();
                            }
                        }
                    }
                    if (IsInGroup)
                    {
                        this.Response.Write(sPrefix);
                        GenerateLink(NextChapter);
                        this.Response.Write(sSuffix);
                    }
                }
            }
            catch (System.IO.FileNotFoundException )
            {
                this.Response.Write("Structure XML not found");
            }
      }

        /// <summary>
        /// Writes an anchor for the chapter. Query values are URL-encoded and the whole href is
        /// HTML-attribute-encoded, so with relpath "help" and cp "3,5" the href reads
        /// /help/Memos_en-US.aspx?lang=en-US&amp;amp;fs=I&amp;amp;af=Memos&amp;amp;cp=3&amp;amp;cp=5.
        /// </summary>
        private void GenerateLink(Chapter Cp)
        {
            String Href = "/";
            Href = Href + (sVirtualRelPath.Length > 0 ? sVirtualRelPath + "/" : "");
            Href += Cp.sURL;
            Href = Href + "_" + sLang;
            Href = Href + ".aspx?lang=" + HttpUtility.UrlEncode(sLang);
            Href = Href + "&fs=" + HttpUtility.UrlEncode(sFS);
            Href = Href + "&af=" + HttpUtility.UrlEncode(Cp.sURL);
            var split = sChapterIDList.Split(',');
            foreach (String sID in split)
            {
                Href = Href + "&cp=" + HttpUtility.UrlEncode(sID);
            }
            String Line = "<a href=";
            Line += "\"";
            Line += HttpUtility.HtmlAttributeEncode(Href);
            Line += "\">";
            Line += Cp.sTitle;
            Line += "</a>";
            this.Response.Write(Line);
        }

        public void GetVirtualRelPath()
        {
            this.Response.Write(sVirtualRelPath);
        }

        /// <summary>
        /// Writes a link back to the current page with one parameter replaced: Cmd "lang" with
        /// Value "de-DE" on page Memos gives
        /// /Memos_de-DE.aspx?lang=de-DE&amp;fs=I&amp;af=Memos&amp;cp=... Any other Cmd keeps every
        /// value, and "st" only changes the XML path field.
        /// </summary>
        public void GenerateURLFile(String Cmd, String Value)
        {
            var split = sChapterIDList.Split(',');
            String LANG = sLang;
            String FS = sFS;
            String FILE = sFile;

            if (Cmd.Equals("lang"))
            {
                LANG = Value;
            }
            if (Cmd.Equals("af"))
            {
                FILE = Value;
            }
            if (Cmd.Equals("fs"))
            {
                FS = Value;
            }
            if (Cmd.Equals("st"))
            {
                sStructureXML = Value;
            }
            String Line = "/" + (sVirtualRelPath.Length > 0 ? sVirtualRelPath + "/" : "");
            // File and language also form path segments here, so they are escaped as data instead
            // of with query encoding.
            Line += Uri.EscapeDataString(FILE);
            Line = Line + "_" + Uri.EscapeDataString(LANG);
            Line = Line + ".aspx?lang=" + HttpUtility.UrlEncode(LANG);
            Line = Line + "&fs=" + HttpUtility.UrlEncode(FS);
            Line = Line + "&af=" + HttpUtility.UrlEncode(FILE);
            foreach (String sID in split)
            {
                Line = Line + "&cp=" + HttpUtility.UrlEncode(sID);
            }
            this.Response.Write(HttpUtility.HtmlAttributeEncode(Line));
        }
    }
}
