// Stand-in for the robot controller's PC API: finds the module name, routines and module-level data declarations in RAPID module text.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace ABB.Robotics.Controllers.RapidDomain
{
    /// <summary>
    /// Parses RAPID module text in one pass with a single index: it skips white space, ! comments
    /// and any %%% header. It takes the MODULE name and the rest of that line, upper-cased, as
    /// attributes, and returns at ENDMODULE. LOCAL and TASK only mark the next declaration. PROC,
    /// TRAP and FUNC record a routine, skipping FUNC's return type, then jump to the matching END
    /// keyword; RECORD blocks are skipped. PERS, VAR and CONST become a Decl that holds offsets of
    /// its value in the text (-1 when there is none), with array sizes from numbers or earlier
    /// constants. Other statements are skipped to the next ; outside strings.
    /// </summary>
    internal static class RapidModuleParser
    {
        internal sealed class Decl
        {
            public SymbolTypes Storage;
            public string Type;
            public string Name;
            public int[] Dims;
            public int ValueStart = -1;
            public int ValueEnd = -1;
            public int StatementEnd;
            public bool IsLocal;
            public bool IsTask;
        }

        internal sealed class Result
        {
            public string ModuleName = string.Empty;
            /// <summary>The attribute list of the MODULE line in upper case, e.g. "(SYSMODULE, VIEWONLY)".</summary>
            public string Attributes = string.Empty;
            public readonly List<Decl> Data = new List<Decl>();
            public readonly List<KeyValuePair<string, SymbolTypes>> Routines = new List<KeyValuePair<string, SymbolTypes>>();
        }

        public static Result Parse(string text)
        {
            Result r = new Result();
            int i = 0;
            bool local = false;
            bool task = false;
            while (true)
            {
                SkipSpace(text, ref i);
                if (i >= text.Length)
                {
                    break;
                }
                if (string.CompareOrdinal(text, i, "%%%", 0, 3) == 0)
                {
                    // A %%% ... %%% header before the MODULE line.
                    int close = text.IndexOf("%%%", i + 3, StringComparison.Ordinal);
                    i = close < 0 ? text.Length : close + 3;
                    continue;
                }
                if (!IsWordChar(text[i]))
                {
                    i++;
                    continue;
                }
                string word = ReadWord(text, ref i).ToUpperInvariant();
                switch (word)
                {
                    case "MODULE":
                        SkipSpace(text, ref i);
                        r.ModuleName = ReadWord(text, ref i);
                        int lineStart = i;
                        SkipLine(text, ref i);
                        r.Attributes = text.Substring(lineStart, i - lineStart).Trim().ToUpperInvariant();
                        break;
                    case "ENDMODULE":
                        return r;
                    case "LOCAL":
                        local = true;
                        continue;
                    case "TASK":
                        task = true;
                        continue;
                    case "PROC":
                    case "TRAP":
                        SkipSpace(text, ref i);
                        r.Routines.Add(new KeyValuePair<string, SymbolTypes>(ReadWord(text, ref i), word == "PROC" ? SymbolTypes.Procedure : SymbolTypes.Trap));
                        SkipTo(text, ref i, "END" + word);
                        break;
                    case "FUNC":
                        SkipSpace(text, ref i);
                        ReadWord(text, ref i);
                        SkipSpace(text, ref i);
                        r.Routines.Add(new KeyValuePair<string, SymbolTypes>(ReadWord(text, ref i), SymbolTypes.Function));
                        SkipTo(text, ref i, "ENDFUNC");
                        break;
                    case "RECORD":
                        SkipTo(text, ref i, "ENDRECORD");
                        break;
                    case "PERS":
                    case "VAR":
                    case "CONST":
                        Decl d = ReadDecl(text, ref i, word, r);
                        d.IsLocal = local;
                        d.IsTask = task;
                        r.Data.Add(d);
                        break;
                    default:
                        SkipStatement(text, ref i);
                        break;
                }
                local = false;
                task = false;
            }
            return r;
        }

        private static Decl ReadDecl(string text, ref int i, string storage, Result earlier)
        {
            Decl d = new Decl();
            d.Storage = storage == "PERS" ? SymbolTypes.Persistent : storage == "VAR" ? SymbolTypes.Variable : SymbolTypes.Constant;
            SkipSpace(text, ref i);
            d.Type = ReadWord(text, ref i);
            SkipSpace(text, ref i);
            d.Name = ReadWord(text, ref i);
            SkipSpace(text, ref i);
            if (i < text.Length && text[i] == '{')
            {
                int close = text.IndexOf('}', i);
                if (close < 0)
                {
                    throw new RapidDataFormatException("Missing } in the declaration of " + d.Name);
                }
                string[] dims = text.Substring(i + 1, close - i - 1).Split(',');
                d.Dims = new int[dims.Length];
                for (int k = 0; k < dims.Length; k++)
                {
                    d.Dims[k] = ParseDim(text, dims[k].Trim(), earlier);
                }
                i = close + 1;
                SkipSpace(text, ref i);
            }
            if (i + 1 < text.Length && text[i] == ':' && text[i + 1] == '=')
            {
                i += 2;
                SkipSpace(text, ref i);
                d.ValueStart = i;
                SkipStatement(text, ref i);
                d.StatementEnd = i - 1;
                int end = i - 1;
                while (end > d.ValueStart && char.IsWhiteSpace(text[end - 1]))
                {
                    end--;
                }
                d.ValueEnd = end;
            }
            else
            {
                SkipStatement(text, ref i);
                d.StatementEnd = i - 1;
            }
            return d;
        }

        /// <summary>A dimension is a number or the name of a num constant declared before it.</summary>
        private static int ParseDim(string text, string dim, Result earlier)
        {
            int n;
            if (int.TryParse(dim, NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
            {
                return n;
            }
            foreach (Decl c in earlier.Data)
            {
                if (c.Storage == SymbolTypes.Constant && c.ValueStart >= 0 && string.Equals(c.Name, dim, StringComparison.OrdinalIgnoreCase))
                {
                    return (int)RapidLiteral.ParseNum(text.Substring(c.ValueStart, c.ValueEnd - c.ValueStart));
                }
            }
            throw new RapidDataFormatException("Unknown array size " + dim);
        }

        private static bool IsWordChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_';
        }

        private static string ReadWord(string text, ref int i)
        {
            int start = i;
            while (i < text.Length && IsWordChar(text[i]))
            {
                i++;
            }
            return text.Substring(start, i - start);
        }

        /// <summary>Skips white space and ! comments.</summary>
        private static void SkipSpace(string text, ref int i)
        {
            while (i < text.Length)
            {
                if (char.IsWhiteSpace(text[i]))
                {
                    i++;
                }
                else if (text[i] == '!')
                {
                    SkipLine(text, ref i);
                }
                else
                {
                    break;
                }
            }
        }

        private static void SkipLine(string text, ref int i)
        {
            while (i < text.Length && text[i] != '\n')
            {
                i++;
            }
        }

        /// <summary>Moves past the next ; that is outside strings and comments.</summary>
        private static void SkipStatement(string text, ref int i)
        {
            bool inString = false;
            while (i < text.Length)
            {
                char c = text[i++];
                if (c == '"')
                {
                    inString = !inString;
                }
                else if (!inString && c == '!')
                {
                    SkipLine(text, ref i);
                }
                else if (!inString && c == ';')
                {
                    return;
                }
            }
        }

        /// <summary>Moves past the keyword, skipping strings and comments.</summary>
        private static void SkipTo(string text, ref int i, string keyword)
        {
            while (i < text.Length)
            {
                char c = text[i];
                if (c == '"')
                {
                    int close = text.IndexOf('"', i + 1);
                    i = close < 0 ? text.Length : close + 1;
                }
                else if (c == '!')
                {
                    SkipLine(text, ref i);
                }
                else if (IsWordChar(c))
                {
                    if (string.Equals(ReadWord(text, ref i), keyword, StringComparison.OrdinalIgnoreCase))
                    {
                        return;
                    }
                }
                else
                {
                    i++;
                }
            }
        }
    }
}
