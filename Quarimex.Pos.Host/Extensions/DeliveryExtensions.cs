/*
 * Copies seven delivery fields from one Delivery onto another and returns whether any of them
 * differed. A field is reassigned only when `!=` reports a difference. Fields not compared here
 * are never copied.
 */
using System;
using Quarimex.Pos.Domain.BO.Deliveries;

namespace Quarimex.Pos.Host.Extensions
{
    /// <summary>
    /// Методы-расширения для <see cref="Delivery"/>
    /// </summary>
    public static class DeliveryExtensions
    {
        /// <summary>
        /// Обновляет свойства объекта <paramref name="destination"/> значениями объекта <paramref name="source"/>
        /// </summary>
        /// <param name="destination">Объект для обновления</param>
        /// <param name="source">Источник данных</param>
        /// <returns>True, если были обновления</returns>
        public static bool Update(this Delivery destination, Delivery source)
        {
            // Both null checks run before any assignment, so a null argument leaves destination
            // untouched. Source is checked first, so when both are null the exception names
            // source.
            if (source == null)
                throw new ArgumentNullException(nameof(source));
            if (destination == null)
                throw new ArgumentNullException(nameof(destination));

            // Starts false and is only ever set to true. For example, if only City differs the
            // method returns true, and if all seven fields match it returns false.
            var updated = false;

            // Each block compares one property and copies it only on a mismatch. Matching values
            // are never reassigned.
            if (destination.SourceKey != source.SourceKey)
            {
                destination.SourceKey = source.SourceKey;
                updated = true;
            }
            if (destination.MarketingSource != source.MarketingSource)
            {
                destination.MarketingSource = source.MarketingSource;
                updated = true;
            }
            if (destination.DeliveryDate != source.DeliveryDate)
            {
                destination.DeliveryDate = source.DeliveryDate;
                updated = true;
            }
            if (destination.DeliveryType != source.DeliveryType)
            {
                destination.DeliveryType = source.DeliveryType;
                updated = true;
            }
            if (destination.Region != source.Region)
            {
                destination.Region = source.Region;
                updated = true;
            }
            if (destination.Street != source.Street)
            {
                destination.Street = source.Street;
                updated = true;
            }
            if (destination.City != source.City)
            {
                destination.City = source.City;
                updated = true;
            }

            return updated;
        }
    }
}
