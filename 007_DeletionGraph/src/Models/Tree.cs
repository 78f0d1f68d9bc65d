/*
 * Declares an empty model class with no members here.
 */
using System.Web;

namespace DeletionGraph.Models
{
    public class Tree
    {
    }
}
