// Stand-in for the TinyJSON library: src/LevelManager.cs imports the namespace and uses nothing of
// it; a namespace needs a type to exist, so it holds this one empty class.
namespace TinyJSON
{
	static class JSON
	{
	}
}
