using System;
using System.Security.Permissions;
using Brarovo.Front.Api.V4.Data.Security;
using Brarovo.Front.Api.V4.Exceptions;

namespace Brarovo.Front.Api.V4.Data.Orders
{
    /// <summary>
    /// Опции списания выплаченного заказа.
    /// </summary>
    [Serializable]
    public sealed class WriteoffOptions
    {
        #region Public Enums

        /// <summary>
        /// Тип списания.
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// Автоматическое списание.
            /// </summary>
            Auto,

            /// <summary>
            /// Без списания.
            /// </summary>
            WithoutWriteoff,

            /// <summary>
            /// Со списанием на кафе.
            /// </summary>
            WriteoffToCafe,

            /// <summary>
            /// Со списанием на официанта.
            /// </summary>
            WriteoffToWaiter,

            /// <summary>
            /// Со списанием на заданного пользователя.
            /// </summary>
            WriteoffToUser
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Тип списания.
        /// </summary>
        private readonly Type writeoffType;

        /// <summary>
        /// Тип удаления. С указанием причины
        /// </summary>
        private readonly IRemovalType removalType;

        /// <summary>
        /// Пользователь, на которого будет списание.
        /// </summary>
        private readonly IUser user;

        #endregion

        #region Object initialization

        /// <summary>
        /// Instances come only from the static factories, which check each kind against the flags
        /// of the removal type.
        /// </summary>
        private WriteoffOptions(IRemovalType removalType, Type writeoffType, IUser user)
        {
            this.removalType = removalType;
            this.writeoffType = writeoffType;
            this.user = user;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Тип удаления. Обязательное поле.
        /// </summary>
        public IRemovalType RemovalType
        {
            get { return removalType; }
        }

        /// <summary>
        /// Получает тип списания (подробнее в описании <see cref="WriteoffOptions.Type"/>).
        /// </summary>
        public Type WriteoffType
        {
            get { return writeoffType; }
        }

        /// <summary>
        /// Получает пользователя, на которого будет списан заказ.
        /// </summary>
        public IUser User
        {
            get { return user; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Создает новый экземпляр с типом списания Auto.
        /// </summary>
        /// <param name="removalType">Причина удаления. Обязательное поле. (См. <see cref="IRemovalType"/>)</param>
        /// <param name="defaultWriteoffUser">Пользователь, которому будет списано (если null, то по умолчанию)</param>
        /// <exception cref="ConstraintViolationException">Если причина списания имеет флаг списания на пользователя, но пользователь не задан или у него не открыта личная смена</exception>
        public static WriteoffOptions Auto(IRemovalType removalType, IUser defaultWriteoffUser = null)
        {
            // The removal type is required by every factory.
            if (removalType == null)
                throw new ArgumentNullException("removalType");

            // Equals, not HasFlag: the user check applies only when User is the sole allowed
            // write-off kind. A type combining User with other flags is accepted without a user.
            if (removalType.WriteoffType.Equals(Data.Orders.WriteoffType.User))
            {
                // If the removal type permits only user write-off, Auto cannot pick a default, so
                // a user is required.
                if (defaultWriteoffUser == null)
                {
                    throw new ConstraintViolationException(
                        "Removal type “{0}” has only available write-off type “{1}”, which has no required user.",
                        removalType.Name, Data.Orders.WriteoffType.User);
                }

                // The user must have an open personal session for a write-off to be charged to
                // them.
                if (!defaultWriteoffUser.IsSessionOpen)
                {
                    throw new ConstraintViolationException(
                        "Selected user “{0}” doesn't have open personal session.",
                        defaultWriteoffUser.Name);
                }
            }

            // For other removal types the optional user is still stored, and it may be null.
            return new WriteoffOptions(removalType, Type.Auto, defaultWriteoffUser);
        }

        /// <summary>
        /// Создает новый экземпляр с типом списания WithoutWriteoff.
        /// </summary>
        /// <param name="removalType">Причина удаления. Обязательное поле. (См. <see cref="IRemovalType"/>)</param>
        /// <exception cref="ConstraintViolationException">Если тип удаления не содержит флаг None</exception>
        public static WriteoffOptions WithoutWriteoff(IRemovalType removalType)
        {
            if (removalType == null)
                throw new ArgumentNullException("removalType");

            // Requires the write-off kind to equal None exactly; a type that also allows any other
            // kind is rejected.
            if (!removalType.WriteoffType.Equals(Data.Orders.WriteoffType.None))
            {
                throw new ConstraintViolationException(
                    "Removal type “{0}” doesn't allow such write-off type “{1}”.",
                    removalType.Name, Type.WithoutWriteoff);
            }

            return new WriteoffOptions(removalType, Type.WithoutWriteoff, null);
        }

        /// <summary>
        /// Создает новый экземпляр с типом списания WriteoffToCafe.
        /// </summary>
        /// <param name="removalType">Причина удаления. Обязательное поле. (См. <see cref="IRemovalType"/>)</param>
        /// <exception cref="ConstraintViolationException">Если тип удаления не содержит флаг Cafe</exception>
        public static WriteoffOptions WriteoffToCafe(IRemovalType removalType)
        {
            if (removalType == null)
                throw new ArgumentNullException("removalType");

            // HasFlag passes whenever the Cafe bit is present, even if other kinds are also
            // allowed.
            if (!removalType.WriteoffType.HasFlag(Data.Orders.WriteoffType.Cafe))
            {
                throw new ConstraintViolationException(
                    "Removal type “{0}” doesn't allow such write-off type “{1}”.",
                    removalType.Name, Type.WriteoffToCafe);
            }

            return new WriteoffOptions(removalType, Type.WriteoffToCafe, null);
        }

        /// <summary>
        /// Создает новый экземпляр с типом списания WriteoffToWaiter.
        /// </summary>
        /// <param name="removalType">Причина удаления. Обязательное поле. (См. <see cref="IRemovalType"/>)</param>
        /// <exception cref="ConstraintViolationException">Если тип удаления не содержит флаг Waiter</exception>
        public static WriteoffOptions WriteoffToWaiter(IRemovalType removalType)
        {
            if (removalType == null)
                throw new ArgumentNullException("removalType");

            // As with Cafe, any removal type that includes the Waiter bit is accepted.
            if (!removalType.WriteoffType.HasFlag(Data.Orders.WriteoffType.Waiter))
            {
                throw new ConstraintViolationException(
                    "Removal type “{0}” doesn't allow such write-off type “{1}”.",
                    removalType.Name, Type.WriteoffToWaiter);
            }

            return new WriteoffOptions(removalType, Type.WriteoffToWaiter, null);
        }

        /// <summary>
        /// Создает новый экземпляр с типом списания WriteoffToUser.
        /// </summary>
        /// <param name="removalType">Причина удаления. Обязательное поле. (См. <see cref="IRemovalType"/>)</param>
        /// <param name="writeoffUser">Пользователь, на которого будет списан заказ. Обязательное поле.</param>
        /// <exception cref="ConstraintViolationException">Если тип удаления не содержит флаг User или у пользователя не открыта личная смена</exception>
        public static WriteoffOptions WriteoffToUser(IRemovalType removalType, IUser writeoffUser)
        {
            if (removalType == null)
                throw new ArgumentNullException("removalType");

            // The user is checked before the removal type, so a user without an open session is
            // reported first even when the type forbids user write-off.
            if (writeoffUser == null)
                throw new ArgumentNullException("writeoffUser");
            if (!writeoffUser.IsSessionOpen)
            {
                throw new ConstraintViolationException(
                    "Selected user “{0}” doesn't have open personal session.", writeoffUser.Name);
            }

            // HasFlag: a removal type that allows User together with other kinds is accepted here.
            if (!removalType.WriteoffType.HasFlag(Data.Orders.WriteoffType.User))
            {
                throw new ConstraintViolationException(
                    "Removal type “{0}” doesn't allow such write-off type “{1}”.",
                    removalType.Name, Type.WriteoffToUser);
            }

            return new WriteoffOptions(removalType, Type.WriteoffToUser, writeoffUser);
        }

        #endregion
    }
}
