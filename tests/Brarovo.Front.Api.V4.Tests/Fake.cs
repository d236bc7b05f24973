/*
 * Builds test doubles on RealProxy. Fake<T> hands out a transparent proxy for T, records each call
 * message and answers it through a function. Fake.Of turns an anonymous object into a read-only
 * entity. RoundTrip copies a value through BinaryFormatter serialization and back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization.Formatters.Binary;

namespace Brarovo.Front.Api.V4.Tests
{
    /// <summary>Records the calls made on a T and answers them through the given function.</summary>
    public sealed class Fake<T> : RealProxy, IRemotingTypeInfo where T : class
    {
        /// <summary>
        /// Call messages in the order they were made; tests read their arguments with GetArg.
        /// </summary>
        public readonly List<IMethodCallMessage> Calls = new List<IMethodCallMessage>();
        private readonly Func<IMethodCallMessage, object> answer;

        public Fake(Func<IMethodCallMessage, object> answer = null) : base(typeof(T))
        {
            // Without a function, every call answers null.
            this.answer = answer ?? (c => null);
        }

        public T Object => (T)GetTransparentProxy();

        public string TypeName { get; set; }

        /// <summary>
        /// A cast succeeds only to T itself or to a type T derives from or implements.
        /// </summary>
        public bool CanCastTo(Type type, object o) => type.IsAssignableFrom(typeof(T));

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            Calls.Add(call);
            var result = answer(call);
            var type = ((MethodInfo)call.MethodBase).ReturnType;
            // A null answer for a value-type return becomes that type's default (an int method
            // returns 0), since null cannot stand in for a value type; void methods keep null.
            if (result == null && type.IsValueType && type != typeof(void))
                result = Activator.CreateInstance(type);
            // The reply carries no out arguments, only the return value.
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }

    public static class Fake
    {
        /// <summary>An entity whose getters return the like-named properties of <paramref name="props"/>.</summary>
        public static T Of<T>(object props = null) where T : class =>
            new Fake<T>(c => props?.GetType().GetProperty(c.MethodName.Replace("get_", ""))?.GetValue(props)).Object;

        public static T RoundTrip<T>(T value)
        {
            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, value);
                // The stream is rewound so deserialization reads from the first byte.
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }
    }
}
