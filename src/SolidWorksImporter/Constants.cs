/*
 * Shared constants: a page command state enum, where create is 1 and edit is 2, and distinct
 * integer IDs numbered 1 through 5.
 */
using System;

namespace SolidWorksImporter
{
    public class Constants
    {
        public enum swPageCmdState
        {
            swCmdCreate = 1,
            swCmdEdit = 2
        }

        //IDs
        public const Int32 ID_GROUP = 1;
        public const Int32 ID_FILENAME = 2;
        public const Int32 ID_MACRONAME = 3;
        public const Int32 ID_FILENAMELABEL = 4;
        public const Int32 ID_MACRONAMELABEL = 5;
    }
}
