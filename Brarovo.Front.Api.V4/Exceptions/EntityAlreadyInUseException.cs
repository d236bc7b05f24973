using System;
using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Data.Security;

namespace Brarovo.Front.Api.V4.Exceptions
{
    /// <summary>
    /// Исключение, возникающее при попытке открыть документ, который уже открыт другим пользователем.
    /// </summary>
    [Serializable]
    public sealed class EntityAlreadyInUseException : FrontApiException
    {
        /// <summary>
        /// The terminal and user are kept in Exception.Data rather than in fields, so the getters
        /// work only for the constructor that filled them.
        /// </summary>
        private const string LockedTerminalNameKey = "lockedTerminalName";
        private const string LockedUserKey = "lockedUser";

        /// <summary>
        /// Создает исключение <see cref="EntityAlreadyInUseException"/>.
        /// </summary>
        public EntityAlreadyInUseException()
        {
        }

        /// <summary>
        /// Создает исключение <see cref="EntityAlreadyInUseException"/>.
        /// </summary>
        /// <param name="message">
        /// Локализованное для текущей культуры сообщение,
        /// свойство <see cref="P:System.Exception.Message"/> которое будет установлено для возвращаемого объекта.
        /// </param>
        public EntityAlreadyInUseException(string message) : base(message)
        {
        }

        /// <summary>
        /// Создает исключение <see cref="EntityAlreadyInUseException"/>.
        /// </summary>
        /// <param name="message">
        /// Локализованное для текущей культуры сообщение,
        /// свойство <see cref="P:System.Exception.Message"/> которое будет установлено для возвращаемого объекта.
        /// </param>
        /// <param name="terminal">Терминал, на котором сущность заблокирована.</param>
        /// <param name="user">Пользователь, которым сущность заблокирована.</param>
        public EntityAlreadyInUseException(string message, string terminal, IUser user) : base(message)
        {
            // Data.Add throws if the key already exists, but each key is added once per instance.
            Data.Add(LockedTerminalNameKey, terminal);
            Data.Add(LockedUserKey, user);
        }

        /// <summary>
        /// Создает исключение <see cref="EntityAlreadyInUseException"/>.
        /// </summary>
        /// <param name="message">
        /// Локализованное для текущей культуры сообщение,
        /// свойство <see cref="P:System.Exception.Message"/> которое будет установлено для возвращаемого объекта.
        /// </param>
        /// <param name="innerException">
        /// Исключение, вызвавшее текущее исключение. <see cref="P:System.Exception.InnerException"/>
        /// </param>
        public EntityAlreadyInUseException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Data is handled by Exception's own serialization, so the lock information can survive it
        /// only if its values are serializable.
        /// </summary>
        private EntityAlreadyInUseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Терминал, на котором сущность заблокирована.
        /// </summary>
        public string LockedTerminalName
        {
            get
            {
                // Instances made by the other constructors never add these keys, so the property
                // returns null for them.
                if (!Data.Contains(LockedTerminalNameKey))
                    return null;
                return (string)Data[LockedTerminalNameKey];
            }
        }

        /// <summary>
        /// Пользователь, которым сущность заблокирована.
        /// </summary>
        public IUser LockedUser
        {
            get
            {
                if (!Data.Contains(LockedUserKey))
                    return null;
                // The stored value is cast back to IUser, so it must be an IUser or null.
                return (IUser)Data[LockedUserKey];
            }
        }
    }
}
