using System;

namespace Brarovo.Front.Api.V4.Editors.Stubs
{
    /// <summary>
    /// Заглушка нового объекта, создаваемого при помощи Api
    /// </summary>
    [Serializable]
    public abstract class NewEntityStub : INewEntityStub
    {
        /// <summary>
        /// Номер сессии, в которой были выполнены все действия по созданию данного объекта.
        /// Если действие было выполнено в одной из предыдущих сессий работы с Api движка,
        /// то последующее использование заглушки в вызовах Api метода приведет к созданию некорректного объекта.
        /// Используем номер сессий для контроля такого поведения.
        /// </summary>
        private readonly int sessionNumber;
        private readonly int actionNumber;

        /// <summary>
        /// Both numbers are stored as given. The session number lets a stub from an earlier session
        /// be told apart.
        /// </summary>
        protected NewEntityStub(int sessionNumber, int actionNumber)
        {
            this.sessionNumber = sessionNumber;
            this.actionNumber = actionNumber;
        }
        
        public int ActionNumber { get { return actionNumber; } }

        public int SessionNumber { get { return sessionNumber; } }
    }
}
