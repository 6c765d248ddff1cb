// Stand-in for the classes a Java VM loads (on Android, from the app's dex files). A Java class of the stand-in VM is a
// .NET type marked [JavaClass("jni/Name")]; its constructors, methods and static fields are marked
// [JavaMember(name, jniSignature)], so that JNI finds them by JNI class name, member name and JNI signature as a VM
// would. java/lang/Object is System.Object and java/lang/String is System.String.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Android.Runtime;
using Java.Interop;

namespace StandIn.Jvm
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class JavaClassAttribute : Attribute
    {
        public JavaClassAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Field)]
    public sealed class JavaMemberAttribute : Attribute
    {
        public JavaMemberAttribute(string name, string signature)
        {
            Name = name;
            Signature = signature;
        }

        public string Name { get; }

        public string Signature { get; }
    }

    /// <summary>On a binding assembly: the assembly holding the Java classes it binds, as a real binding carries its
    /// .aar. The stand-in VM loads them when the binding is first used.</summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class JavaLibraryAttribute : Attribute
    {
        public JavaLibraryAttribute(string assemblyName)
        {
            AssemblyName = assemblyName;
        }

        public string AssemblyName { get; }
    }

    public sealed class JavaClass
    {
        private static readonly object Gate = new object();
        private static readonly Dictionary<string, JavaClass> ByName = new Dictionary<string, JavaClass>();
        private static readonly Dictionary<Type, JavaClass> ByType = new Dictionary<Type, JavaClass>();
        private static readonly HashSet<Assembly> Loaded = new HashSet<Assembly>();

        private readonly Type _type;
        private readonly Dictionary<string, MemberInfo> _members = new Dictionary<string, MemberInfo>();

        static JavaClass()
        {
            Add("java/lang/Object", typeof(object));
            Add("java/lang/String", typeof(string));
            Load(typeof(JavaClass).Assembly);
        }

        private JavaClass(string name, Type type)
        {
            Name = name;
            _type = type;
            const BindingFlags all = BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
            foreach (var member in type.GetMembers(all))
            {
                var java = member.GetCustomAttribute<JavaMemberAttribute>();
                if (java != null)
                    _members.Add(java.Name + "." + java.Signature, member);
            }
        }

        public string Name { get; }

        public JavaClass? Super => _type == typeof(object) ? null : Of(_type.BaseType!);

        private static void Add(string name, Type type)
        {
            var javaClass = new JavaClass(name, type);
            ByName.Add(name, javaClass);
            ByType.Add(type, javaClass);
        }

        /// <summary>Loads the Java classes an assembly holds.</summary>
        public static void Load(Assembly assembly)
        {
            lock (Gate)
            {
                if (!Loaded.Add(assembly))
                    return;
                foreach (var type in assembly.GetTypes())
                {
                    var java = type.GetCustomAttribute<JavaClassAttribute>();
                    if (java != null)
                        Add(java.Name, type);
                }
            }
        }

        /// <summary>FindClass: the class of a JNI name.</summary>
        public static JavaClass ForName(string name)
        {
            lock (Gate)
                return ByName.TryGetValue(name, out var javaClass) ? javaClass : throw new InvalidOperationException("java.lang.NoClassDefFoundError: " + name);
        }

        /// <summary>GetObjectClass: the class of a Java object.</summary>
        public static JavaClass Of(object javaObject) => Of(javaObject.GetType());

        private static JavaClass Of(Type type)
        {
            lock (Gate)
            {
                for (var t = type; ; t = t.BaseType!)
                {
                    if (ByType.TryGetValue(t, out var javaClass))
                        return javaClass;
                }
            }
        }

        /// <summary>Runs the member "name.signature" of this class (constructors are "&lt;init&gt;") on
        /// <paramref name="self"/> (null for static members and constructors) and gives back its result. A Java
        /// exception thrown on the Java side comes out as its Java.Lang.Throwable peer.</summary>
        public unsafe object? Invoke(string encodedMember, object? self, JniArgumentValue* parameters)
        {
            var member = Find(encodedMember);
            if (member is FieldInfo field)
                return field.GetValue(field.IsStatic ? null : self);
            var arguments = Arguments(encodedMember.Substring(encodedMember.IndexOf('.') + 1), parameters);
            try
            {
                if (member is ConstructorInfo constructor)
                    return constructor.Invoke(arguments);
                var method = (MethodInfo)member;
                return method.Invoke(method.IsStatic ? null : self, arguments);
            }
            catch (TargetInvocationException e) when (e.InnerException is StandIn.Java.Throwable thrown)
            {
                throw (Exception)Jvm.GetPeer(Jvm.NewRef(thrown), JniHandleOwnership.TransferLocalRef, typeof(global::Java.Lang.Throwable))!;
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        private MemberInfo Find(string encodedMember)
        {
            // GetMethodID also finds inherited methods; constructors belong to their class only.
            for (var javaClass = this; javaClass != null; javaClass = encodedMember.StartsWith("<init>.") ? null : javaClass.Super)
            {
                if (javaClass._members.TryGetValue(encodedMember, out var member))
                    return member;
            }
            throw new InvalidOperationException($"java.lang.NoSuchMethodError: {Name}.{encodedMember}");
        }

        /// <summary>The Java values of the JNI arguments, read as the signature's parameter types say.</summary>
        private static unsafe object?[] Arguments(string signature, JniArgumentValue* parameters)
        {
            var arguments = new List<object?>();
            for (var i = 1; signature[i] != ')'; i++)
            {
                var kind = signature[i];
                while (signature[i] == '[')
                    i++;
                if (signature[i] == 'L')
                    i = signature.IndexOf(';', i);
                var value = parameters[arguments.Count];
                arguments.Add(kind switch
                {
                    'I' => value.Int32,
                    'L' or '[' => Jvm.Deref(value.Reference),
                    _ => throw new NotSupportedException($"JNI argument type {kind} in {signature}"),
                });
            }
            return arguments.ToArray();
        }
    }
}
