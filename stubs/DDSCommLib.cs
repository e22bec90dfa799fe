// A replacement for the maker's library DDSCommLib, which can't be had here: only the members this
// library calls, written from their callers.
namespace DDSCommLib
{
}
