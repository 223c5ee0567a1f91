// Stand-in for RotaryHeart's serializable dictionary: a plain dictionary.
using System.Collections.Generic;

namespace RotaryHeart.Lib.SerializableDictionary
{
	public class SerializableDictionaryBase<TKey, TValue> : Dictionary<TKey, TValue> { }
}
