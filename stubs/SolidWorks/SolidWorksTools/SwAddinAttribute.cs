// Stand-in for the CAD host's add-in attribute (SolidWorksTools): the description, title and start-up flag
// the add-in's registration function writes to the registry.
using System;

namespace SolidWorksTools
{
    /// <summary>Marks the add-in class with the text the host shows for it.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SwAddinAttribute : Attribute
    {
        /// <summary>The add-in's description.</summary>
        public string Description { get; set; }

        /// <summary>The add-in's title.</summary>
        public string Title { get; set; }

        /// <summary>Whether the host loads the add-in when it starts.</summary>
        public bool LoadAtStartup { get; set; }
    }
}
