using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Data.Common;

namespace Brarovo.Front.Api.V4.Data.Brd
{
	/// <summary>
	/// Вопрос анкеты доставки.
	/// </summary>
	public interface ISurveyItem : ISerializable, IEntity
	{
		/// <summary>
		/// Тип анкеты, к которой относится вопрос (обычная | для курьера | для оператора).
		/// </summary>
		SurveyType Type { get; }

		/// <summary>
		/// Текст вопроса.
		/// </summary>
		string Question { get; }
	}

	/// <summary>
	///  Тип анкеты
	/// </summary>
	public enum SurveyType
	{
		/// <summary>
		/// Обычная анкета
		/// </summary>
		Common = 0,

		/// <summary>
		/// Анкета для курьера
		/// </summary>
		Courier = 1,

		/// <summary>
		/// Анкета для операторов доставки
		/// </summary>
		DeliveryOperator = 2,

		/// <summary>
		/// Анкета для заказа еды на доставку
		/// </summary>
		DeliveryFood = 3
	}
}
