/*
 * Converts between a subset of RTF and simple HTML, one character at a time, with shared fields as
 * parser state. For RTF to HTML, parseRtfChar splits the input into text and control words, and
 * closeRtfTag turns words such as b, i0 or super into HTML tags, keeping the matching closing tags
 * on the tagList stack. getHtmlFromRtf then reorders the closing tags, joins the parts and decodes
 * entities. For HTML to RTF, parseHtmlChar splits text from tags, closeOpeningTag and
 * closeClosingTag emit control words, and links become HYPERLINK fields. Both directions read and
 * write the same fields, including output, currentOutput, currentTag and isInTag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;

namespace CourseletEditor.Utils
{
    class RtfHtmlConverter
    {
        /// <summary>
        /// Result of the current conversion. In the HTML direction it also receives the text
        /// flushed at each link.
        /// </summary>
        public string output;
        /// <summary>
        /// Text collected since the last flush. For RTF input it is plain text not yet added to
        /// htmlParts; for HTML input it is RTF being built.
        /// </summary>
        public string currentOutput;
        /// <summary>
        /// Control word or HTML tag text read so far, without its leading backslash, '&lt;' or
        /// '&lt;/'.
        /// </summary>
        public string currentTag;
        /// <summary>
        /// Value of an href attribute, captured between href=" and the next quote and used when the
        /// link closes.
        /// </summary>
        public string currentHref;
        /// <summary>
        /// Set when '&lt;' starts a tag, so that '&gt;' knows whether to close an opening or a
        /// closing tag.
        /// </summary>
        public bool isOpeningTag;
        public bool isInTag;
        /// <summary>
        /// True while characters inside an href value are being read.
        /// </summary>
        public bool isInHref;
        /// <summary>
        /// Input being parsed. The parse methods may move currentPosition past the characters they
        /// consume.
        /// </summary>
        public char[] chars;
        private int currentPosition;
        /// <summary>
        /// Whichever of sub or sup was opened last; it is closed on up0 or nosupersub.
        /// </summary>
        public string lastSuperSub = "";
        /// <summary>
        /// Control word closed most recently. It is cleared when a group opens or a line ends.
        /// </summary>
        public string lastRtfTag = "";
        /// <summary>
        /// Stack of HTML closing tags for formatting opened in RTF. A '}' emits and pops all of
        /// them.
        /// </summary>
        public List<string> tagList = new List<string>();
        /// <summary>
        /// HTML pieces in output order (text runs, tags and decoded characters), joined at the end.
        /// </summary>
        public List<string> htmlParts = new List<string>();

        /// <summary>
        /// Returns HTML for rtf in three stages: the character scan fills htmlParts, a pass
        /// reorders closing tags, and the parts are joined, trimmed and decoded.
        /// </summary>
        public string getHtmlFromRtf(string rtf)
        {
            // initialize
            output = "";
            // htmlParts and currentOutput persist between calls and must be emptied, while tagList
            // and lastSuperSub are not reset here.
            htmlParts.RemoveRange(0, htmlParts.Count);
            currentOutput = "";

            // parse
            chars = rtf.ToCharArray();
            currentPosition = 0;
            // Handlers may advance currentPosition over escape digits; the increment below then
            // steps past the last of them.
            while (currentPosition < chars.Count())
            {
                parseRtfChar();
                currentPosition++;
            }

            // fix super/sub
            List<string> openTags = new List<string>();
            // RTF close words such as b0 emit a fixed tag while popping whatever tagList holds, so
            // closing tags can mismatch the nesting. This pass records tags as they open and
            // rewrites each run of closing tags to close the latest open ones first. Example: the
            // parts <b>, <i>, x, </b>, </i> give openTags b, i, and the run </b>, </i> becomes
            // </i>, </b>.
            List<string> closeTags = new List<string>();
            for (int i = 0; i < htmlParts.Count; i++)
            {
                var part = htmlParts[i];
                // A null part is skipped here and adds nothing when joined.
                if (part != null && part.StartsWith("<") && part.EndsWith(">"))
                {
                    if (!part.StartsWith("</")) // opened tag
                    {
                        // Stores the name without brackets, so <sub> is kept as sub.
                        openTags.Add(part.Substring(1, part.Length - 2));
                    }
                    else // closing tag
                    {
                        // Collects the consecutive closing tags starting here. Any other part ends
                        // the run, including an empty text part.
                        for (int j = i; j < htmlParts.Count; j++)
                        {
                            var check = htmlParts[j];
                            if (!check.StartsWith("</") || !check.EndsWith(">"))
                            {
                                break;
                            }
                            closeTags.Add(check.Substring(2, check.Length - 3));
                        }

                        // switch closing tags
                        for (int j = 0; j < closeTags.Count; j++)
                        {
                            // A closing tag with nothing left open is kept as it is.
                            if (openTags.Count > 0)
                            {
                                htmlParts.RemoveAt(i + j);
                                htmlParts.Insert(i + j, "</" + openTags[openTags.Count - 1] + ">");
                                openTags.RemoveAt(openTags.Count - 1);
                            }
                        }
                        // The whole run is swapped, so the loop goes on after it.
                        i += closeTags.Count - 1;
                        closeTags.Clear();
                    }
                }
            }

            // assemble html output
            for (int i = 0; i < htmlParts.Count; i++)
            {
                output += htmlParts[i];
            }
            output = output.Trim();
            // Tags still open at the end are closed innermost first, after the trim.
            for (int i = openTags.Count - 1; i >= 0; i--)
            {
                output = output + "</" + openTags[i] + ">";
            }

            // Decoding turns the entities added above, such as &#160; and &#8364;, into
            // characters; the tag strings contain no entities and pass through unchanged.
            return (WebUtility.HtmlDecode(output));
        }

        /// <summary>
        /// Outside a control word, builds text in currentOutput. Inside one, builds currentTag
        /// until a delimiter lets closeRtfTag translate it.
        /// </summary>
        public void parseRtfChar()
        {
            char curChar = chars[currentPosition];

            if (isInTag)
            {
                if (curChar.Equals(' '))
                {
                    // In a font entry the space belongs to the font name, so the word runs on
                    // until a backslash, '{' or line end.
                    if (currentTag.StartsWith("fcharset"))
                    {
                        currentTag += curChar.ToString();
                    }
                    else
                    {
                        closeRtfTag();
                    }
                }
                else if (curChar.Equals('\\'))
                {
                    // closeRtfTag clears isInTag, so it is set again for the word this backslash
                    // starts.
                    closeRtfTag();
                    isInTag = true;
                }
                else if (curChar.Equals('{'))
                {
                    closeRtfTag();
                    lastRtfTag = "";
                }
                else if (curChar.Equals('}'))
                {
                    // pop all tags
                    while (tagList.Count() > 0)
                    {
                        htmlParts.Add(tagList[tagList.Count() - 1]);
                        tagList.RemoveAt(tagList.Count() - 1);
                    }
                }
                else if (curChar.Equals('\r') || curChar.Equals('\n'))
                {
                    closeRtfTag();
                    lastRtfTag = "";
                }
                else if (curChar.Equals('\'') && currentPosition < chars.Count() - 2)
                {
                    var hex = new string(this.chars, currentPosition + 1, 2);
                    var dec = Int32.Parse(hex, System.Globalization.NumberStyles.HexNumber);
                    if (dec < 256)
                    {
                        System.Text.Encoding source = System.Text.Encoding.GetEncoding(1252); // Windows 1252
                        System.Text.Encoding target = Encoding.UTF8;
                        byte[] sourceBytes = new byte[] { (byte)dec };
                        byte[] targetBytes = System.Text.Encoding.Convert(source, target, sourceBytes);
                        htmlParts.Add(target.GetString(targetBytes));
                    }
                    else
                    {
                        htmlParts.Add("&#x00" + hex + ";");
                    }
                    // Skips the two hex digits. The reset discards any partial word read before
                    // the apostrophe.
                    currentPosition = currentPosition + 2;
                    isInTag = false;
                    currentTag = "";
                }
                else if (curChar.Equals('u') && currentPosition < chars.Count() - 5 && chars[currentPosition + 5].Equals('?'))
                {
                    var dec = new string(this.chars, currentPosition + 1, 4);
                    htmlParts.Add("&#" + dec + ";");
                    currentPosition = currentPosition + 5;
                    isInTag = false;
                    currentTag = "";
                }
                else if (curChar.Equals('~'))
                {
                    htmlParts.Add("&#160;"); // nbsp
                    isInTag = false;
                    currentTag = "";
                }
                else
                {
                    currentTag += curChar.ToString();
                }
            }
            else
            {
                if (curChar.Equals('\\'))
                {
                    // Flushing pending text as its own part keeps text and tags in input order.
                    htmlParts.Add(currentOutput);
                    currentOutput = "";
                    isInTag = true;
                }
                else if (curChar.Equals('{') || curChar.Equals('}'))
                {
                    htmlParts.Add(currentOutput);
                    currentOutput = "";
                    // A group that ends right after its text closes its formatting too.
                    while (curChar.Equals('}') && tagList.Count() > 0)
                    {
                        htmlParts.Add(tagList[tagList.Count() - 1]);
                        tagList.RemoveAt(tagList.Count() - 1);
                    }
                }
                else if (!(curChar.Equals('\r') || curChar.Equals('\n')))
                {
                    currentOutput += curChar.ToString();
                }
            }
        }

        private static string GetRtfUnicodeEscapedString(string s)
        {
            var sb = new StringBuilder();
            foreach (var c in s)
            {
                if (c == '\\' || c == '{' || c == '}')
                    sb.Append(@"\" + c);
                else if (c <= 0xff)
                    sb.Append(c);
                else
                    sb.Append("\\u" + Convert.ToUInt32(c) + "?");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Translates the finished word in currentTag, appends the result to htmlParts, and leaves
        /// tag mode with currentTag emptied.
        /// </summary>
        public void closeRtfTag()
        {
            lastRtfTag = currentTag;
            // Words that start with an apostrophe, and u words longer than three characters other
            // than ulnone, are read as character escapes. Shorter u words such as ul, ul0 and up7
            // are formatting.
            if (currentTag.StartsWith("'") || (currentTag.StartsWith("u") && currentTag.Length > 3 && !currentTag.Equals("ulnone")))
            {
                var dec = currentTag.Substring(1);
                if (dec.Length > 0)
                {
                    try
                    {
                        if (currentTag.StartsWith("u") && currentTag.Length > 4)
                        {
                            int digits = dec.StartsWith("-") ? 1 : 0;
                            while (digits < dec.Length && Char.IsDigit(dec[digits]))
                            {
                                digits++;
                            }
                            Int32 value;
                            // Example of a negative value: u-3913 gives (char)-3913, which is
                            // U+F0B7.
                            if (Int32.TryParse(dec.Substring(0, digits), out value))
                            {
                                // A negative value is the signed form of a code unit above 32767.
                                htmlParts.Add(value < 0 ? ((char)value).ToString() : Char.ConvertFromUtf32(value));
                                // A '?' after the digits stands in for the character where Unicode
                                // is not read (\uc1); anything else is literal text that ran into
                                // the control word.
                                string rest = dec.Substring(digits);
                                htmlParts.Add(rest.StartsWith("?") ? rest.Substring(1) : rest);
                            }
                        }
                        else if (currentTag.Length > 2)
                        {
                            // Reads the two characters after the apostrophe as a hex byte and
                            // keeps what follows as text, so 'e4x gives ä then x. Non-hex
                            // characters throw FormatException, and that word then adds no
                            // character.
                            dec = dec.Substring(0, 2);
                            var hexDec = Int32.Parse(dec, System.Globalization.NumberStyles.HexNumber);
                            // convert Windows-1252 to UTF8 (for Ä, Ö, Ü)
                            System.Text.Encoding source = System.Text.Encoding.GetEncoding(1252); // Windows 1252
                            System.Text.Encoding target = System.Text.Encoding.UTF8;
                            var sourceBytes = new byte[] { (byte)hexDec };
                            var targetBytes = System.Text.Encoding.Convert(source, target, sourceBytes);
                            htmlParts.Add(System.Text.Encoding.UTF8.GetString(targetBytes));
                            htmlParts.Add(currentTag.Substring(1).Substring(2));
                        }
                        // After a character escape, the space that ended the word is kept as text
                        // instead of being swallowed as a delimiter.
                        if (chars[currentPosition] == ' ')
                        {
                            htmlParts.Add(" ");
                        }
                    }
                    catch (System.FormatException)
                    {
                    }
                }
            }
            // Each opening word pushes its HTML closing tag onto tagList. Each closing word emits
            // its own tag and pops the top entry, whichever it is, leaving any mismatch to the
            // pass in getHtmlFromRtf.
            switch (currentTag)
            {
                case "~":
                    htmlParts.Add("&#160;"); // nbsp
                    break;

                case ">":
                    htmlParts.Add("&gt;");
                    break;

                case "<":
                    htmlParts.Add("&lt;");
                    break;

                case "b":
                    htmlParts.Add("<b>");
                    tagList.Add("</b>");
                    break;

                case "b0":
                case "bnone":
                    htmlParts.Add("</b>");
                    if (tagList.Count > 0)
                        tagList.RemoveAt(tagList.Count() - 1);
                    break;

                case "i":
                    htmlParts.Add("<i>");
                    tagList.Add("</i>");
                    break;

                case "i0":
                case "inone":
                    htmlParts.Add("</i>");
                    if (tagList.Count > 0)
                        tagList.RemoveAt(tagList.Count() - 1);
                    break;

                case "ul":
                    htmlParts.Add("<u>");
                    tagList.Add("</u>");
                    break;

                case "ul0":
                case "ulnone":
                    htmlParts.Add("</u>");
                    if (tagList.Count > 0)
                        tagList.RemoveAt(tagList.Count() - 1);
                    break;

                case "dn7":
                case "sub":
                    htmlParts.Add("<sub>");
                    lastSuperSub = "sub";
                    tagList.Add("</sub>");
                    break;

                case "up7":
                case "super":
                    htmlParts.Add("<sup>");
                    lastSuperSub = "sup";
                    tagList.Add("</sup>");
                    break;

                case "strike":
                    htmlParts.Add("<s>");
                    tagList.Add("</s>");
                    break;

                case "strike0":
                    htmlParts.Add("</s>");
                    if (tagList.Count > 0)
                        tagList.RemoveAt(tagList.Count() - 1);
                    break;

                case "up0":
                case "nosupersub":
                    // Closes whichever of sub or sup was opened last, as recorded in lastSuperSub.
                    htmlParts.Add("</" + lastSuperSub + ">");
                    if (tagList.Count > 0)
                        tagList.RemoveAt(tagList.Count() - 1);
                    break;

                case "par":
                case "line":
                    htmlParts.Add("\n");
                    break;

                case "ldblquote":
                    htmlParts.Add("&#x201c;");
                    break;

                default:
                    break;
            }
            // Every word leaves tag mode here, recognised or not; words not listed add nothing.
            isInTag = false;
            currentTag = "";
        }

        /// <summary>
        /// Builds an RTF document from a fixed header, the converted body and a closing brace. A
        /// null html yields only the header and brace.
        /// </summary>
        public string getRtfFromHtml(string html)
        {
            output = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1031{\\fonttbl{\\f0\\fnil\\fcharset0 Microsoft Sans Serif; } }\r\n"
                + "{\\colortbl;\\red0\\green0\\blue238;}\r\n"
                + "\\viewkind4\\uc1\\pard\\f0\\fs17 ";
            // Only output and currentOutput are reset here; isInTag, currentTag, currentHref and
            // isInHref keep any values from earlier calls.
            currentOutput = "";

            if (html != null)
            {
                // parse
                chars = html.ToCharArray();
                currentPosition = 0;
                while (currentPosition < chars.Count())
                {
                    parseHtmlChar();
                    currentPosition++;
                }
                // Text after the last link is still in currentOutput and is flushed here.
                output += currentOutput;
            }

            output += "}\r\n";

            return (output);
        }

        /// <summary>
        /// Inside a tag, gathers the tag text and any href value. Outside one, converts text,
        /// newlines and numeric entities into RTF in currentOutput.
        /// </summary>
        public void parseHtmlChar()
        {
            char curChar = chars[currentPosition];

            if (isInTag)
            {
                if (curChar.Equals('>'))
                {
                    if (isOpeningTag)
                    {
                        closeOpeningTag();
                    }
                    else
                    {
                        closeClosingTag();
                    }
                    currentTag = "";
                    isInTag = false;
                }
                else
                {
                    currentTag += curChar.ToString();
                    if (isInHref)
                    {
                        // Example: <a href="x.html"> captures x.html. The closing quote ends the
                        // capture and stays only in currentTag.
                        if (curChar.Equals('"'))
                        {
                            isInHref = false;
                        }
                        else
                        {
                            currentHref += curChar.ToString();
                        }
                    }
                    else if (currentTag.EndsWith("href=\""))
                    {
                        isInHref = true;
                    }
                }
            }
            else
            {
                switch (curChar)
                {
                    case '\n':
                        currentOutput += @"\par ";
                        break;

                    case '&':
                        var convertedEntity = false;
                        // Only numeric entities are converted, and at least five characters must
                        // follow the '&'. Named entities such as &amp; are not converted, so their
                        // characters go out as plain text.
                        if (currentPosition < chars.Count() - 5 && chars[currentPosition + 1].Equals('#'))
                        {
                            // Offset of the first ';' from the '&'. IndexOf returns -1 when there
                            // is none, which makes this negative and leaves the '&' as text.
                            var posSemicolon = Array.IndexOf(chars, ';', currentPosition) - currentPosition;
                            if (posSemicolon > 0)
                            {
                                if (chars[currentPosition + 2].ToString().ToLower().Equals("x"))
                                {
                                    var dec = new string(this.chars, currentPosition + 3, posSemicolon - 3);
                                    int hexVal = Int32.Parse(dec, System.Globalization.NumberStyles.HexNumber);
                                    if (hexVal < 256)
                                    {
                                        currentOutput = currentOutput + @"\'" + hexVal.ToString("x2");
                                    }
                                    else
                                    {
                                        currentOutput = currentOutput + @"\u" + hexVal.ToString("0000") + "?";
                                    }
                                    // Lands on the ';' so that the loop's increment steps past the
                                    // entity.
                                    currentPosition += posSemicolon;
                                    convertedEntity = true;
                                }
                                else
                                {
                                    var dec = new string(this.chars, currentPosition + 2, posSemicolon - 2);
                                    // posSemicolon counts "&#" too, so &#65; (posSemicolon 4) is
                                    // padded to "0065".
                                    if (posSemicolon < 6) // pad to 6 digits
                                    {
                                        dec = new string('0', 6 - posSemicolon) + dec;
                                    }
                                    currentOutput = currentOutput + @"\u" + dec + "?";
                                    currentPosition += posSemicolon;
                                    convertedEntity = true;
                                }
                            }
                        }
                        if (!convertedEntity)
                        {
                            currentOutput += GetRtfUnicodeEscapedString(curChar.ToString());
                        }
                        break;

                    case '<':
                        // A '<' followed by a space, or as the last character, is literal text.
                        if ((currentPosition < chars.Count() - 1 && chars[currentPosition + 1].Equals(' ')) || currentPosition == chars.Count() - 1)
                        {
                            currentOutput += GetRtfUnicodeEscapedString(curChar.ToString());
                        }
                        else if (currentPosition < chars.Count() - 1 && chars[currentPosition + 1].Equals('/'))
                        {
                            isInTag = true;
                            // Skips the '/' so the closing tag's text starts at its name.
                            currentPosition++;
                            isOpeningTag = false;
                        }
                        else
                        {
                            isInTag = true;
                            isOpeningTag = true;
                        }
                        break;

                    default:
                        currentOutput += GetRtfUnicodeEscapedString(curChar.ToString());
                        break;
                }
            }
        }

        /// <summary>
        /// Checks are by prefix, so their order matters: "br" before "b", and "sub"/"sup" before
        /// "s". A "u" check catches ul, and "b" catches blockquote; "strong" is bold, and only
        /// "s" and "strike" strike through.
        /// </summary>
        public void closeOpeningTag()
        {
            // An <a> flushes the text before it to output, so currentOutput holds only the link
            // text until </a> wraps it.
            if (currentTag.ToLower().StartsWith("a"))
            {
                output += currentOutput;
                currentOutput = "";
            }
            else if (currentTag.ToLower().StartsWith("br"))
            {
                currentOutput += @"\par ";
                currentTag = "";
            }
            else if (currentTag.ToLower().StartsWith("b") || currentTag.ToLower().StartsWith("strong"))
            {
                currentOutput += @"\b ";
            }
            else if (currentTag.ToLower().StartsWith("i"))
            {
                currentOutput += @"\i ";
            }
            else if (currentTag.ToLower().StartsWith("u"))
            {
                currentOutput += @"\ul ";
            }
            else if (currentTag.ToLower().StartsWith("sub"))
            {
                currentOutput += @"\dn7 ";
            }
            else if (currentTag.ToLower().StartsWith("sup"))
            {
                currentOutput += @"\up7 ";
            }
            else if (currentTag.ToLower().Equals("s") || currentTag.ToLower().StartsWith("strike"))
            {
                currentOutput += @"\strike ";
            }
        }

        /// <summary>
        /// Emits the control word ending the formatting named by currentTag, using the same prefix
        /// checks as closeOpeningTag.
        /// </summary>
        public void closeClosingTag()
        {
            if (currentTag == null)
                return;
            if (currentTag.ToLower().StartsWith("a"))
            {
                output = output + @"{\field{\*\fldinst{HYPERLINK """ + currentHref + "\"}}{\\fldrslt{\\ul\\cf1 " + currentOutput + @"}}}\cf0\ulnone ";
                currentOutput = "";
                currentHref = "";
            }
            else if (currentTag.ToLower().StartsWith("b") || currentTag.ToLower().StartsWith("strong"))
            {
                currentOutput += @"\b0 ";
            }
            else if (currentTag.ToLower().StartsWith("i"))
            {
                currentOutput += @"\i0 ";
            }
            else if (currentTag.ToLower().StartsWith("u"))
            {
                currentOutput += @"\ul0 ";
            }
            else if (currentTag.ToLower().StartsWith("sub"))
            {
                currentOutput += @"\up0 ";
            }
            else if (currentTag.ToLower().StartsWith("sup"))
            {
                currentOutput += @"\up0 ";
            }
            else if (currentTag.ToLower().Equals("s") || currentTag.ToLower().StartsWith("strike"))
            {
                currentOutput += @"\strike0 ";
            }
        }
    }
}
