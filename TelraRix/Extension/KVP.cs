namespace TelraRix.Extension
{
    /// <summary>
    /// A key and value pair that XmlSerializer can write and read.
    /// </summary>
    public class KVP<K, V>
    {
        public K Key { get; set; }
        public V Value { get; set; }

        public KVP()
        {
        }

        public KVP(K key, V value)
        {
            Key = key;
            Value = value;
        }

        public override string ToString()
        {
            return Key + Statics.Separators[1] + Value;
        }
    }
}
