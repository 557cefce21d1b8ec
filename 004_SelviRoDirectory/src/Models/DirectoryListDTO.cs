/*
 * Data holder for one directory entry: its name and two identifiers.
 */
namespace SelviRo.Directory.Models
{
    public class DirectoryListDTO
    {
        public string DirectoryName { get; set; }

        public string DirectoryID { get; set; }

        public string DirID { get; set; }
    }
}
