// Stand-in for Android.Runtime.JavaDictionary<K, V> (Mono.Android): the IDictionary a binding gives for a
// java.util.Map. It holds no entries of its own: every read and write goes to the Java map behind its handle, so what
// one view puts in is seen by every other view and by the Java side.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using StandIn.Jvm;

namespace Android.Runtime
{
    public class JavaDictionary<K, V> : Java.Lang.Object, IDictionary<K, V>
    {
        public JavaDictionary(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        private IDictionary<object, object?> Map => (IDictionary<object, object?>)Jvm.Deref(Handle)!;

        public V this[K key]
        {
            get => TryGetValue(key, out var value) ? value : throw new KeyNotFoundException();
            set => Map[ToJava(key)!] = ToJava(value);
        }

        public ICollection<K> Keys => Map.Keys.Select(FromJava<K>).ToList();

        public ICollection<V> Values => Map.Values.Select(FromJava<V>).ToList();

        public int Count => Map.Count;

        public bool IsReadOnly => false;

        /// <summary>The dictionary view of a Java map (its live view if it has one), or null for a null reference.</summary>
        public static IDictionary<K, V>? FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            if (handle == IntPtr.Zero)
                return null;
            if (Jvm.PeekPeer(Jvm.Deref(handle)!) is IDictionary<K, V> live)
            {
                Jvm.Release(handle, transfer);
                return live;
            }
            return new JavaDictionary<K, V>(handle, transfer);
        }

        public void Add(K key, V value) => Map.Add(ToJava(key)!, ToJava(value));

        public void Add(KeyValuePair<K, V> item) => Add(item.Key, item.Value);

        public void Clear() => Map.Clear();

        public bool Contains(KeyValuePair<K, V> item) => TryGetValue(item.Key, out var value) && Equals(value, item.Value);

        public bool ContainsKey(K key) => Map.ContainsKey(ToJava(key)!);

        public void CopyTo(KeyValuePair<K, V>[] array, int arrayIndex) => this.ToList().CopyTo(array, arrayIndex);

        public IEnumerator<KeyValuePair<K, V>> GetEnumerator()
        {
            return Map.Select(entry => new KeyValuePair<K, V>(FromJava<K>(entry.Key), FromJava<V>(entry.Value))).ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public bool Remove(K key) => Map.Remove(ToJava(key)!);

        public bool Remove(KeyValuePair<K, V> item) => Contains(item) && Remove(item.Key);

        public bool TryGetValue(K key, [MaybeNullWhen(false)] out V value)
        {
            if (Map.TryGetValue(ToJava(key)!, out var javaValue))
            {
                value = FromJava<V>(javaValue);
                return true;
            }
            value = default;
            return false;
        }

        private static object? ToJava(object? value) => value is IJavaObject peer ? Jvm.Deref(peer.Handle) : value;

        private static T FromJava<T>(object? value)
        {
            if (value == null || value is string)
                return (T)value!;
            return (T)Jvm.GetPeer(Jvm.NewRef(value), JniHandleOwnership.TransferLocalRef, typeof(T))!;
        }
    }
}
