// Stand-in for the BzKovSoft Object Slicer asset: only its namespace is imported, nothing from it is used.
namespace BzKovSoft.ObjectSlicer
{
}
