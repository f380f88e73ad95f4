/*
 * Splits a template into alternating text and script frames around a begin and an end delimiter,
 * walking the characters once with two states. State 0 collects text and counts newlines until the
 * begin delimiter; state 1 collects script until the end delimiter and rejects a nested begin
 * delimiter. Each frame records the zero-based line on which it starts, and empty frames are not
 * emitted. Delimiters are never part of any frame's Data.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Rensalio.Scripting
{
    /// <summary>
    /// This class describes a part of script
    /// </summary>
    public class ScriptFrame
    {
        /// <summary>
        /// Zero-based line number, counted in '\n' characters, on which the frame begins.
        /// </summary>
        long _startLine = 0;
        ScriptFrameType _frameType = ScriptFrameType.Text;
        string _data = null;
        
        /// <summary>
        /// Get or set start line - a line where this frame is beginning
        /// </summary>
        public long StartLine {
            get { return _startLine; }
            set { _startLine = value; }
        }

        /// <summary>
        /// Get or set the frame type
        /// </summary>
        public ScriptFrameType FrameType {
            get { return _frameType; }
            set { _frameType = value; }
        }

        /// <summary>
        /// Get or set the frame text
        /// </summary>
        public string Data {
            get { return _data; }
            set { _data = value; }
        }

        /// <summary>
        /// This function split script to frames
        /// </summary>
        /// <param name="script">A script to split</param>
        /// <param name="beginDel">A script opening tag. Example: "<?"</param>
        /// <param name="endDel">A script closing tag. Example: "?>"</param>
        /// <returns>This function returns arrays that consists of frames</returns>
        public static ReadOnlyCollection<ScriptFrame> GetFrameCollection(string script, string beginDel, string endDel)
        {
            // frameStart indexes the first character of the pending frame; lastNewLine holds the
            // index of the latest '\n', 0 before any, so an error column is 1 for the first
            // character after a newline but the plain index on the first line.
            uint frameStart = 0, lineNumber = 0, frameStartLine = 0,lastNewLine = 0;
            List<ScriptFrame> result = new List<ScriptFrame>(); 

            // 0 while reading text, 1 while inside a script block.
            int state = 0;
            ScriptFrameType ftype = ScriptFrameType.Text;

            int c = 0;
            for (; c < script.Length; c++)
            {
                switch (state)
                {
                    case 0:
                        {
                            if (script[c] == '\n') // count a new line
                            {
                                lineNumber++;
                                lastNewLine = (uint)c;
                                continue;
                            }

                            if ( StartHere(script, c, beginDel) == false)
                                continue;

                            state = 1;

                            ScriptFrame scriptFrame;
                            // Text before the delimiter becomes a frame only if non-empty, so a
                            // script that starts with the begin delimiter has no leading text
                            // frame.
                            uint len = (uint)(c - frameStart);
                            if (len > 0)
                            {
                                scriptFrame = new ScriptFrame();
                                scriptFrame.Data = script.Substring((int)frameStart, (int)len);
                                scriptFrame.FrameType = ftype;
                                scriptFrame.StartLine = frameStartLine;
                                result.Add(scriptFrame);
                            }

                            frameStartLine = lineNumber;
                            // Jumps past the delimiter; c-- offsets the loop's c++ so the next
                            // pass looks at the first character after it. Example: "a<?x?>b" gives
                            // Text "a", Script "x" and Text "b", all with StartLine 0.
                            c += beginDel.Length;
                            frameStart = (uint)c;
                            ftype = ScriptFrameType.Script;
                            c--;
                        }break;
                    case 1:
                        
                        {
                            // Newlines inside a script block are still counted, so frames after it
                            // get the right StartLine.
                            if ( script[c] == '\n') // count new line
                            {
                                lineNumber++;
                                lastNewLine = (uint)c;
                            }

                            else if (StartHere(script, c, beginDel) == true)  // invalid script
                                throw new ScriptException("Unnexpexted delimiter: " + beginDel, 
                                    (long)lineNumber,
                                    c - lastNewLine,""); 

                            else if (StartHere(script, c, endDel) == true)
                            {

                                // Script frames are emitted the same way, so an empty block such
                                // as "<??>" produces no frame.
                                uint len = (uint)(c - frameStart);
                                if (len > 0)
                                {
                                    ScriptFrame scriptFrame = new ScriptFrame();
                                    scriptFrame.Data = script.Substring((int)frameStart, (int)len);
                                    scriptFrame.FrameType = ftype;
                                    scriptFrame.StartLine = frameStartLine;
                                    result.Add(scriptFrame);
                                }

                                state = 0;
                                
                                

                                // skip current delimiter

                                frameStartLine = lineNumber;
                                // Same skip as for the begin delimiter; the following text frame
                                // starts on the line where the end delimiter was found.
                                c += endDel.Length;                                
                                frameStart = (uint)c;
                                ftype = ScriptFrameType.Text;
                                c--;
                            }                        
                        }break;
                    default:
                        break;
                }
            }
			
			// Reaching the end inside a script block means the end delimiter is missing; c equals
			// script.Length here, so the column points past the last character.
			if (state == 1) // invalid script
                throw new ScriptException("Expected: " + endDel,
                    (long)lineNumber,
                    c - lastNewLine, "");

            // Whatever follows the last delimiter, or the whole script if none was found, becomes
            // the final frame with the current type, which is Text here.
            uint len2 = (uint)(c - frameStart);

            if (len2 > 0)
            {
                ScriptFrame scriptFrame = new ScriptFrame();
                scriptFrame.Data = script.Substring((int)frameStart, (int)len2);
                scriptFrame.FrameType = ftype;
                scriptFrame.StartLine = frameStartLine;
                result.Add(scriptFrame);
            }
            return new ReadOnlyCollection<ScriptFrame>(result);
        }


        /// <summary>
        /// Tests whether the delimiter occurs at index i; it returns false if the delimiter would
        /// run past the end, and an empty delimiter never matches because i &gt;= l then.
        /// </summary>
        private static bool StartHere(string script, int i, string beginDel)
        {
            if (i + beginDel.Length > script.Length)
                return false;

            int l = Math.Min(script.Length, i + beginDel.Length);
            int x = i;
            if (i >= l)
                return false;
            for (; i < l; i++)
                if (script[i] != beginDel[i - x])
                    return false;

            return true;
        }
    }
}
