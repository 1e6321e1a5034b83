/*
 * Holds one chapter's values while the structure XML is read. The constructor and ResetChapter set
 * every field to an empty string, except sLang, which becomes en-US.
 */
using System;

namespace CCHelp
{
    public class Chapter
    {
        public String sID;
        public String sLang;
        public String sTitle;
        public String sURL;
        public String sParagraph;

        public Chapter()
        {
            ResetChapter();
        }
        public void ResetChapter()
        {
            sID = "";
            sLang = "en-US";
            sTitle = "";
            sURL = "";
            sParagraph = "";
        }
    }
}
