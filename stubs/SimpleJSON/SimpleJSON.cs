// Stand-in for the SimpleJSON library: TreasureTrigger imports its namespace and calls nothing of it,
// so the namespace holds one empty type for the import to find.
namespace SimpleJSON
{
	public class JSONNode
	{
	}
}
