using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Brarovo.Framework.Common;

namespace Brarovo.Front.Api.V4.Extensions
{
    public static class IPaymentDataContextExtensions
    {
        /// <summary>
        /// Сохранение в контексте сериализованных данных, откуда можно будет их потом взять при откате платежа.
        /// Обращаться к методу рекомендуется при платежах, выполняющих внешние действия, не являющиеся
        /// частью бекофиса.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="context"> Контекст платежа. Пример: <see cref="IPaymentSession.Context"/> </param>
        /// <param name="data"> Данные, которые можно получить при откате. </param>
        public static void SetRollbackData<T>(this IPaymentDataContext context, T data) where T: class
        {
            if (data == null)
            {
                context.SetRollbackData(null);
                return;
            }
            var settings = new XmlWriterSettings
            {
                CheckCharacters = true,
                OmitXmlDeclaration = true
            };
            using (var writer = new StringWriter())
            {
                using (var xmlWriter = XmlWriter.Create(writer, settings))
                {
                    var serializer = new XmlSerializer(typeof (T));
                    serializer.Serialize(xmlWriter, data);

                    // Read before the writers close. The XmlWriter has flushed its output during
                    // Serialize.
                    var res = writer.ToString();
                    xmlWriter.Close();
                    writer.Close();
                    // The limit is checked after serialization, so it counts XML characters. For
                    // example, 5001 characters throws and nothing is stored, leaving any earlier
                    // value in place.
                    if (res.Length > 5000)
                    {
                        throw new System.ArgumentException("Object to store is too large.", "data");
                    }
                    context.SetRollbackData(res);
                }
            }
        }

        /// <summary>
        /// Возвращает данные, сохранённые в контексте при помощи метода <see cref="SetRollbackData{T}"/>.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="context"> Контекст платежа. </param>
        /// <returns> Данные, которые можно использовать при откате платежа. Если данные не были сохранены,
        /// то будет возвращён null.</returns>
        public static T GetRollbackData<T>(this IPaymentDataContext context) where T: class
        {
            var dataSerialized = context.GetRollbackData();
            if (dataSerialized.IsNullOrEmpty())
            {
                return default(T);
            }
            using (var reader = new StringReader(dataSerialized))
            {
                var settings = new XmlReaderSettings
                {
                    CheckCharacters = true
                };
                using (var xmlReader = XmlReader.Create(reader, settings))
                {
                    var serializer = new XmlSerializer(typeof (T));
                    var res = serializer.Deserialize(xmlReader);
                    xmlReader.Close();
                    reader.Close();
                    return (T) res;
                }
            }
        }
    }
}
