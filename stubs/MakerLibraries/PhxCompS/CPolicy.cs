// Stand-in for the maker's PhxCompS.CPolicy, which the project only creates.
namespace PhxCompS
{
  public class CPolicy
  {
  }
}
