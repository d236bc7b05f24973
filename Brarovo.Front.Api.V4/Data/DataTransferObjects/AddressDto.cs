using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Brarovo.Front.Api.V4.Extensions;

namespace Brarovo.Front.Api.V4.Data.DataTransferObjects
{
    /// <summary>
    /// Address.
    /// </summary>
    [Serializable]
    public class AddressDto : ISerializable
    {
        /// <summary>
        /// Both IDs are value types, so an address that is never set carries Guid.Empty rather than
        /// null.
        /// </summary>
        private Guid regionId;
        private Guid streetId;
        private string house;
        private string building;
        private string flat;
        private string entrance;
        private string floor;
        private string doorphone;
        private string externalCartographyId;
        private string additionalInfo;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public AddressDto()
        {
        }

        /// <summary>
        /// ID of the region in which, where the address is located.
        /// </summary>
        public Guid RegionId 
        {
            get { return regionId; }
            set { regionId = value; }
        }

        /// <summary>
        /// ID of the street, where the address is located.
        /// </summary>
        public Guid StreetId
        {
            get { return streetId; }
            set { streetId = value; }
        }

        /// <summary>
        /// House number.
        /// Usually consists of numbers and numbers with Latin letters (e.g. 3A).
        /// But the method of numbering houses in some cities (e.g Dublin) is different from a standard,
        /// and the number can contain "/" symbol and words (e.g. "34 Dawson House")
        /// </summary>
        public string House
        {
            get { return house; }
            set { house = value; }
        }

        /// <summary>
        /// Building number.
        /// </summary>
        public string Building
        {
            get { return building; }
            set { building = value; }
        }

        /// <summary>
        /// Apartment number.
        /// </summary>
        public string Flat
        {
            get { return flat; }
            set { flat = value; }
        }

        /// <summary>
        /// Entrance number.
        /// </summary>
        public string Entrance
        {
            get { return entrance; }
            set { entrance = value; }
        }

        /// <summary>
        /// Floor.
        /// </summary>
        public string Floor
        {
            get { return floor; }
            set { floor = value; }
        }

        /// <summary>
        /// Door phone, code.
        /// </summary>
        public string Doorphone
        {
            get { return doorphone; }
            set { doorphone = value; }
        }

        /// <summary>
        /// Identifier to link the address to third-party map services.
        /// </summary>
        public string ExternalCartographyId
        {
            get { return externalCartographyId; }
            set { externalCartographyId = value; }
        }

        /// <summary>
        /// Address additional information.
        /// </summary>
        public string AdditionalInfo
        {
            get { return additionalInfo; }
            set { additionalInfo = value; }
        }

        #region Serialization

        /// <summary>
        /// Every key written by GetObjectData must be read back here under the same name and type.
        /// Data written before a key was added fails to load, because GetValue throws on a missing
        /// key.
        /// </summary>
        protected AddressDto(SerializationInfo info, StreamingContext context)
        {
            if (info == null) throw new ArgumentNullException("info");

            // The boxed Guid is unboxed straight away. A stored value of another type throws
            // rather than converting.
            RegionId = (Guid) info.GetValue("RegionId", typeof (Guid));
            StreetId = (Guid) info.GetValue("StreetId", typeof (Guid));
            // Any of the string parts may come back null, because nothing stops a null from being
            // written.
            House = (string) info.GetValue("House", typeof (string));
            Building = (string) info.GetValue("Building", typeof (string));
            Flat = (string) info.GetValue("Flat", typeof (string));
            Entrance = (string) info.GetValue("Entrance", typeof (string));
            Floor = (string) info.GetValue("Floor", typeof (string));
            Doorphone = (string) info.GetValue("Doorphone", typeof (string));
            ExternalCartographyId = (string)info.GetValue("ExternalCartographyId", typeof(string));
            AdditionalInfo = (string)info.GetValue("AdditionalInfo", typeof(string));
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The key names here form the serialized contract with the constructor above, so
            // change both together.
            info.AddValue("RegionId", RegionId);
            info.AddValue("StreetId", StreetId);
            info.AddValue("House", House);
            info.AddValue("Building", Building);
            info.AddValue("Flat", Flat);
            info.AddValue("Entrance", Entrance);
            info.AddValue("Floor", Floor);
            info.AddValue("Doorphone", Doorphone);
            info.AddValue("ExternalCartographyId", ExternalCartographyId);
            info.AddValue("AdditionalInfo", AdditionalInfo);
        }

        #endregion
    }
}
