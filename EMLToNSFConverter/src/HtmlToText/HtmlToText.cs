/*
 * Converts HTML into plain text. ExtractText walks the source one character at a time with a
 * shared cursor. ReadTagName reads each tag, which may switch preformatted mode, reset output at
 * body, stop at /body, emit TagReplacements text or be skipped with its content via SkipTags. All
 * other characters go to TextBuilder, which collapses whitespace and blank lines, and entities are
 * decoded only at the end. StripTags is a separate regex path that does none of this.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace HtmlToText
{
    internal class HtmlToText
    {
        /// <summary>
        /// Finished lines collect in text and the line in progress in currentLine. Outside
        /// preformatted mode whitespace is collapsed and '\n' flushes the line; inside it,
        /// characters go straight to text unchanged.
        /// </summary>
        protected class TextBuilder
        {
            private StringBuilder text;

            private StringBuilder currentLine;

            /// <summary>
            /// Counts consecutive blank lines flushed, so that at most one blank line in a row
            /// reaches the output.
            /// </summary>
            private int emptyLines;

            private bool preformatted;

            public TextBuilder()
            {
                text = new StringBuilder();
                currentLine = new StringBuilder();
                emptyLines = 0;
                preformatted = false;
            }

            public bool IsPreformatted()
            {
                return preformatted;
            }

            public void SetPreformatted(bool value)
            {
                // Pending text is flushed first so it lands before the preformatted block, not
                // inside it; leaving preformatted mode flushes nothing.
                if (value)
                {
                    if (currentLine.Length > 0)
                    {
                        FlushLine();
                    }
                    emptyLines = 0;
                }
                preformatted = value;
            }

            /// <summary>
            /// Discards all output but keeps the preformatted flag as it is.
            /// </summary>
            public void Reset()
            {
                text.Length = 0;
                currentLine.Length = 0;
                emptyLines = 0;
            }

            public void AppendText(string value)
            {
                foreach (char ch in value)
                {
                    AppendChar(ch);
                }
            }

            public void AppendChar(char c)
            {
                // Preformatted characters bypass currentLine, so they are never trimmed and never
                // counted as blank lines.
                if (preformatted)
                {
                    text.Append(c);
                    return;
                }
                // '\r' is dropped, so CRLF and LF each cause exactly one flush, on '\n'.
                if (c != '\r')
                {
                    if (c != '\n')
                    {
                        if (char.IsWhiteSpace(c))
                        {
                            int length = currentLine.Length;
                            // A whitespace run becomes one space: for "a \t b" the first space is
                            // appended, '\t' and the next space are skipped, giving "a b".
                            if (length == 0 || !char.IsWhiteSpace(currentLine[length - 1]))
                            {
                                currentLine.Append(' ');
                                return;
                            }
                        }
                        else
                        {
                            currentLine.Append(c);
                        }
                        return;
                    }
                    FlushLine();
                }
            }

            protected void FlushLine()
            {
                // The line is trimmed and counts as blank when only &nbsp; entities remain, since
                // entities are still encoded at this stage.
                string line = currentLine.ToString().Trim();
                string content = line.Replace("&nbsp;", string.Empty);
                if (content.Length == 0)
                {
                    emptyLines++;
                    // Only the first blank line of a run is kept, and none before the first text:
                    // lines "a", "", "", "b" give "a", "", "b".
                    if (emptyLines < 2 && text.Length > 0)
                    {
                        text.AppendLine(line);
                    }
                }
                else
                {
                    emptyLines = 0;
                    text.AppendLine(line);
                }
                currentLine.Length = 0;
            }

            public override string ToString()
            {
                // Flushes the pending line so it is included; a second call returns the same text
                // because currentLine is then empty.
                if (currentLine.Length > 0)
                {
                    FlushLine();
                }
                return text.ToString();
            }
        }

        protected static Dictionary<string, string> TagReplacements;

        protected static ArrayList SkipTags;

        /// <summary>
        /// Block tags begin and end a line, and br breaks one; table cells are set apart by a space.
        /// The text inside script and style is skipped.
        /// </summary>
        static HtmlToText()
        {
            TagReplacements = new Dictionary<string, string>();
            foreach (string tag in new string[] { "p", "div", "h1", "h2", "h3", "h4", "h5", "h6", "ul", "ol", "li", "dl", "dt", "dd", "table", "tr", "blockquote", "address", "hr" })
            {
                TagReplacements[tag] = "\n";
                TagReplacements["/" + tag] = "\n";
            }
            TagReplacements["br"] = "\n";
            TagReplacements["/pre"] = "\n";
            TagReplacements["td"] = " ";
            TagReplacements["th"] = " ";
            SkipTags = new ArrayList { "script", "style" };
        }

        protected HtmlToText.TextBuilder textBuilder;

        protected string source;

        protected int position;

        /// <summary>
        /// Removes everything from '&lt;' to the next '&gt;', leaving entities encoded and
        /// whitespace untouched; it uses neither the cursor nor TextBuilder.
        /// </summary>
        public string StripTags(string html)
        {
            Regex regex = new Regex("<[^>]+>", RegexOptions.IgnoreCase);
            return regex.Replace(html, "");
        }

        public string ExtractText(string html)
        {
            // Each call replaces the builder, source and cursor, so two extractions must not run
            // at once on one instance.
            textBuilder = new HtmlToText.TextBuilder();
            source = html;
            position = 0;
            while (!IsAtEnd())
            {
                if (CurrentChar() == '<')
                {
                    bool selfClosing;
                    string tag = ReadTagName(out selfClosing);
                    // Tag names arrive lowercased, with a leading '/' for closing tags. The reset
                    // discards text read before <body>, and /body moves the cursor to the end,
                    // ending the loop.
                    if (tag == "body")
                    {
                        textBuilder.Reset();
                    }
                    else
                    {
                        if (tag == "/body")
                        {
                            position = source.Length;
                        }
                        else
                        {
                            if (tag == "pre")
                            {
                                textBuilder.SetPreformatted(true);
                                // Consumes whitespace up to and including the first newline after
                                // <pre>, so that newline is not output.
                                SkipToLineEnd();
                            }
                            else
                            {
                                if (tag == "/pre")
                                {
                                    textBuilder.SetPreformatted(false);
                                }
                            }
                        }
                    }
                    string replacement;
                    // Outside pre, ExtractText turns all source whitespace into spaces, so output
                    // line breaks come only from newlines in these replacement strings.
                    if (TagReplacements.TryGetValue(tag, out replacement))
                    {
                        textBuilder.AppendText(replacement);
                    }
                    // For tags in SkipTags, everything up to the matching closing tag is consumed
                    // without output.
                    if (SkipTags.Contains(tag))
                    {
                        SkipToClosingTag(tag);
                    }
                }
                else
                {
                    if (char.IsWhiteSpace(CurrentChar()))
                    {
                        // Outside pre every whitespace character, newlines included, is passed on
                        // as a space.
                        textBuilder.AppendChar(textBuilder.IsPreformatted() ? CurrentChar() : ' ');
                        Advance();
                    }
                    else
                    {
                        textBuilder.AppendChar(CurrentChar());
                        Advance();
                    }
                }
            }
            // Decoding happens after whitespace handling, so characters produced by entities such
            // as &nbsp; are neither collapsed nor trimmed.
            return System.Web.HttpUtility.HtmlDecode(textBuilder.ToString());
        }

        /// <summary>
        /// Reads the tag at the cursor and leaves the cursor after its '&gt;'; if the cursor is not
        /// on '&lt;', it returns an empty string without moving. For "&lt; /P class='a&gt;b'&gt;x"
        /// it yields "/p" with the cursor on 'x'.
        /// </summary>
        protected string ReadTagName(out bool selfClosing)
        {
            string tag = string.Empty;
            selfClosing = false;
            if (CurrentChar() == '<')
            {
                Advance();
                SkipWhitespace();
                int start = position;
                if (CurrentChar() == '/')
                {
                    Advance();
                }
                while (!IsAtEnd() && !char.IsWhiteSpace(CurrentChar()) && CurrentChar() != '/' && CurrentChar() != '>')
                {
                    Advance();
                }
                tag = source.Substring(start, position - start).ToLower();
                while (!IsAtEnd() && CurrentChar() != '>')
                {
                    // Quoted attribute values are skipped whole, so a '>' inside them does not end
                    // the tag.
                    if (CurrentChar() == '"' || CurrentChar() == '\'')
                    {
                        SkipQuotedValue();
                    }
                    else
                    {
                        if (CurrentChar() == '/')
                        {
                            // Any '/' outside quotes marks the tag as self-closing, including one
                            // inside an unquoted attribute value.
                            selfClosing = true;
                        }
                        Advance();
                    }
                }
                Advance();
            }
            return tag;
        }

        /// <summary>
        /// Consumes source until a tag named "/" plus tag has been read or the source ends; text
        /// passed over never reaches the builder. A nested element is skipped up to its own
        /// closing tag first.
        /// </summary>
        protected void SkipToClosingTag(string tag)
        {
            string endTag = "/" + tag;
            while (!IsAtEnd())
            {
                if (CurrentChar() == '<')
                {
                    bool selfClosing;
                    string nested = ReadTagName(out selfClosing);
                    if (nested == endTag)
                    {
                        break;
                    }
                    if (!selfClosing && !nested.StartsWith("/"))
                    {
                        SkipToClosingTag(nested);
                    }
                }
                else
                {
                    Advance();
                }
            }
        }

        protected bool IsAtEnd()
        {
            return position >= source.Length;
        }

        protected char CurrentChar()
        {
            // Past the end this returns '\0', which is not whitespace, so the whitespace-skipping
            // loops stop there.
            return (position < source.Length) ? source[position] : '\0';
        }

        protected void Advance()
        {
            // The clamp keeps position at or below source.Length, so IsAtEnd and the Substring in
            // ReadTagName stay in range.
            position = Math.Min(position + 1, source.Length);
        }

        protected void SkipWhitespace()
        {
            while (char.IsWhiteSpace(CurrentChar()))
            {
                Advance();
            }
        }

        protected void SkipToLineEnd()
        {
            while (char.IsWhiteSpace(CurrentChar()))
            {
                char current = CurrentChar();
                Advance();
                if (current == '\n')
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Moves to just past the closing quote. A line break reached first ends the value and is
        /// consumed as well; if neither is found, the cursor goes to the end.
        /// </summary>
        protected void SkipQuotedValue()
        {
            char c = CurrentChar();
            if (c == '"' || c == '\'')
            {
                Advance();
                position = source.IndexOfAny(new char[] { c, '\r', '\n' }, position);
                if (position < 0)
                {
                    position = source.Length;
                    return;
                }
                Advance();
            }
        }
    }
}
