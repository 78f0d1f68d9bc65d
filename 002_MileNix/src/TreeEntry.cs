/*
 * A named tree node that carries an id, a folder flag and its own list of child nodes.
 */
using System.Collections.Generic;

namespace MileNix
{
    internal class TreeEntry
    {
        public int id;
        public List<TreeEntry> Children;
        public string Name;
        public bool isFolder;

        public TreeEntry(string name, int id, bool isfolder)
        {
            this.Name = name;
            this.id = id;
            this.isFolder = isfolder;
            // The child list starts empty, not null, so children can be added right away.
            Children = new List<TreeEntry>();
        }
    }
}
