// Stand-in for fastJSON: the game only imports its namespace (StockItemResult), nothing in it is called.
namespace fastJSON
{
	static class NamespaceOnly { }
}
