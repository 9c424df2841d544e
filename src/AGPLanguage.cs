using System.Runtime.InteropServices;

namespace DORLERO {
    // Project phrases for the language files
    public class AGPLanguage {
        [ComVisible(false)]
        public class AGProjectPhrase {
        }
        [ComVisible(false)]
        public class AGFieldPhrase {
        }
        [ComVisible(false)]
        public class AGTablePhrase {
        }
        [ComVisible(false)]
        public class AGMenuPhrase {
            public int MenuId;
        }

        // Remove the phrases of a deleted menu
        public void DeleteMenuPhrase(int MenuId) {
            // Removes every menu phrase with this id from the current project, not from this
            // object. No match does nothing.
            AGPVars.PROJ.MenuPhrases.RemoveAll(p => p.MenuId == MenuId);
        }
    }
}
