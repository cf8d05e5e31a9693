// Stand-in for the Radical utility library: MinBy, handed on to LINQ's MinBy.
using System;
using System.Collections.Generic;
using System.Linq;

public static class Radical
{
	public static T MinBy<T, K> (IEnumerable<T> source, Func<T, K> selector)
	{
		return Enumerable.MinBy(source, selector);
	}
}
