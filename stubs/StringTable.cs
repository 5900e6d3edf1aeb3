// Stand-in for the project's hidden string table, which is not in this repository. It decodes
// nothing and holds no text: Dfw70ymom gives back the id's own number as text, o gives back its
// argument unchanged.
namespace StringDecoder {
    internal static class StringTable {
        internal static string Dfw70ymom(int id) {
            return id.ToString();
        }

        internal static object o(object value) {
            return value;
        }
    }
}
