using System;
using System.Security.Permissions;

namespace Brarovo.Front.Api.V4.Attributes
{
    /// <summary>
    /// Атрибут, блокирующий валидацию множественности вставки одного и того же старого фронтового плагина.
    /// Использование этого атрибута должно стать прецедентом, так как подразумевается, что в следующих версиях
    /// API этот атрибут уже не будет использоваться.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class SingleInstancePluginAttribute : Attribute { }
}
