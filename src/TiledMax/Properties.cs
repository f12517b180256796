/*
 * A table of untyped values, keyed by name, attached to map objects and tiles.
 */
using System.Collections.Generic;

namespace TiledMax
{
	public class Properties : Dictionary<string,object> {}
}
