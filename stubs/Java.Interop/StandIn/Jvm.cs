// Stand-in for the Java VM that JNI reaches on Android: its references and the managed peers bound to its objects.
// A Java object here is a plain .NET object (a Java string is a System.String); a JNI reference (jobject) is a handle
// into a table of them. A peer (Java.Lang.Object, Java.Lang.Throwable) holds its own reference and is found again
// from the Java object it wraps, as Mono.Android's peer table does.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Android.Runtime;

namespace StandIn.Jvm
{
    internal static class Jvm
    {
        private static readonly object Gate = new object();
        private static readonly Dictionary<IntPtr, object> References = new Dictionary<IntPtr, object>();
        private static readonly ConditionalWeakTable<object, WeakReference<IJavaObject>> Peers = new ConditionalWeakTable<object, WeakReference<IJavaObject>>();
        private static readonly HashSet<Assembly> Bindings = new HashSet<Assembly>();
        private static readonly Dictionary<string, List<Type>> PeerTypes = new Dictionary<string, List<Type>>();
        private static long _lastHandle;

        static Jvm()
        {
            AddBinding(typeof(Jvm).Assembly);
        }

        /// <summary>A new reference to a Java object, or zero for null.</summary>
        public static IntPtr NewRef(object? javaObject)
        {
            if (javaObject == null)
                return IntPtr.Zero;
            lock (Gate)
            {
                var handle = new IntPtr(++_lastHandle);
                References.Add(handle, javaObject);
                return handle;
            }
        }

        public static object? Deref(IntPtr handle)
        {
            if (handle == IntPtr.Zero)
                return null;
            lock (Gate)
            {
                if (!References.TryGetValue(handle, out var javaObject))
                    throw new InvalidOperationException($"JNI ERROR: use of deleted or invalid reference 0x{handle:x}");
                return javaObject;
            }
        }

        public static void DeleteRef(IntPtr handle)
        {
            lock (Gate)
                References.Remove(handle);
        }

        /// <summary>Deletes a reference that was handed over with the call.</summary>
        public static void Release(IntPtr handle, JniHandleOwnership transfer)
        {
            if (transfer != JniHandleOwnership.DoNotTransfer)
                DeleteRef(handle);
        }

        /// <summary>The peer's own reference to the Java object behind <paramref name="value"/>; the peer is
        /// registered for that object.</summary>
        public static IntPtr Bind(IJavaObject peer, IntPtr value, JniHandleOwnership transfer)
        {
            if (value == IntPtr.Zero)
                return IntPtr.Zero;
            var javaObject = Deref(value)!;
            var handle = NewRef(javaObject);
            Release(value, transfer);
            lock (Gate)
                Peers.AddOrUpdate(javaObject, new WeakReference<IJavaObject>(peer));
            return handle;
        }

        public static void Unbind(IJavaObject peer, IntPtr handle)
        {
            if (handle == IntPtr.Zero)
                return;
            var javaObject = Deref(handle)!;
            lock (Gate)
            {
                if (PeekPeer(javaObject) == peer)
                    Peers.Remove(javaObject);
            }
            DeleteRef(handle);
        }

        public static IJavaObject? PeekPeer(object javaObject)
        {
            lock (Gate)
                return Peers.TryGetValue(javaObject, out var weak) && weak.TryGetTarget(out var peer) ? peer : null;
        }

        /// <summary>The peer of the Java object behind <paramref name="handle"/> as <paramref name="type"/>: the
        /// live one, or a new one of the most derived bound type (its Invoker for an abstract type).</summary>
        public static object? GetPeer(IntPtr handle, JniHandleOwnership transfer, Type type)
        {
            if (handle == IntPtr.Zero)
                return null;
            try
            {
                var javaObject = Deref(handle)!;
                var peer = PeekPeer(javaObject);
                if (peer != null && type.IsInstanceOfType(peer))
                    return peer;
                AddBinding(type.Assembly);
                var peerType = PeerType(JavaClass.Of(javaObject), type);
                return Activator.CreateInstance(peerType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                    null, new object[] { handle, JniHandleOwnership.DoNotTransfer }, null);
            }
            finally
            {
                Release(handle, transfer);
            }
        }

        private static Type PeerType(JavaClass? javaClass, Type type)
        {
            lock (Gate)
            {
                for (; javaClass != null; javaClass = javaClass.Super)
                {
                    if (PeerTypes.TryGetValue(javaClass.Name, out var bound))
                    {
                        foreach (var candidate in bound)
                        {
                            if (!candidate.IsAbstract && type.IsAssignableFrom(candidate))
                                return candidate;
                        }
                    }
                }
            }
            if (!type.IsAbstract)
                return type;
            return type.Assembly.GetType(type.FullName + "Invoker")
                ?? throw new InvalidCastException($"No bound type can wrap this Java object as {type}");
        }

        /// <summary>Notes the peer types an assembly binds (by their [Register] names) and loads the Java classes it
        /// carries (its [JavaLibrary] assemblies) into the VM.</summary>
        public static void AddBinding(Assembly assembly)
        {
            lock (Gate)
            {
                if (!Bindings.Add(assembly))
                    return;
                foreach (var type in assembly.GetTypes())
                {
                    var register = type.GetCustomAttribute<RegisterAttribute>(false);
                    if (register == null || type.ContainsGenericParameters)
                        continue;
                    if (!PeerTypes.TryGetValue(register.Name, out var bound))
                        PeerTypes.Add(register.Name, bound = new List<Type>());
                    bound.Add(type);
                }
            }
            foreach (var library in assembly.GetCustomAttributes<JavaLibraryAttribute>())
                JavaClass.Load(Assembly.Load(library.AssemblyName));
        }
    }
}
