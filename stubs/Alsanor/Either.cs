// Stand-in for the maker SDK's Alsanor.Lambda.Control.Monad: Either holds one of two values;
// Bind goes on with the first and carries the second through unchanged.
using System;

namespace Alsanor.Lambda.Control.Monad
{
	public class Either<TFirst, TSecond>
	{
		internal readonly bool _isFirst;
		internal readonly TFirst _first;
		internal readonly TSecond _second;

		internal Either(bool isFirst, TFirst first, TSecond second)
		{
			_isFirst = isFirst;
			_first = first;
			_second = second;
		}
	}

	public static class Either
	{
		public static Either<TFirst, TSecond> Return<TFirst, TSecond>(TFirst value)
		{
			return new Either<TFirst, TSecond>(true, value, default(TSecond));
		}

		public static Either<TResult, TSecond> Bind<TFirst, TSecond, TResult>(Either<TFirst, TSecond> either,
			Func<TFirst, Either<TResult, TSecond>> next)
		{
			return either._isFirst ? next(either._first) : new Either<TResult, TSecond>(false, default(TResult), either._second);
		}
	}
}
