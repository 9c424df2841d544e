/*
 * Load replaces the reserved word list with the entries of one comma-separated phrase, each
 * trimmed and empty ones dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DORLERO {
    // Reserved words of the generated code
    public class AGPKeyword {
        public List<string> Keywords = new List<string>();

        public void Load(string Phrase) {
            Keywords = Phrase.Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries).ToList();
        }
    }
}
