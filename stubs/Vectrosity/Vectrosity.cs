// Stand-in for the Vectrosity line-drawing asset: only its namespace is imported, nothing from it is used.
namespace Vectrosity
{
}
