using GALREVAN.Framework.Entities;
using GALREVAN.Framework.Entities.Metadata;
using GALREVAN.OrderService.Entities.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace GALREVAN.OrderService.Domain
{
    /// <summary>
    /// Address data object for an order. It carries the same recipient fields as
    /// OrderAddressSaveCommand, plus FaxNumber and IsSync.
    /// </summary>
    public class OrderAddressDto : BaseApplicationEntity, IOrderAddress
    {

        /// <summary>
        /// IgnoreDataMember keeps OrderId out of data-contract serialization, so a serialized
        /// address does not carry the id of its parent order.
        /// </summary>
        [IgnoreDataMember]
        public virtual Guid OrderId { get; set; }

        /// <summary>
        /// OrderAddressId is also kept out of data-contract serialization. A caller that needs the
        /// id after a round trip has to get it some other way.
        /// </summary>
        [IgnoreDataMember]
        public virtual Guid OrderAddressId { get; set; }
        /// <summary>
        /// Name has no length attribute here, unlike the other text fields of the address.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Tên người nhận hàng
        /// </summary>
        [StringLength(50)]
        public string FirstName { get; set; }
        /// <summary>
        /// Họ người nhận hàng
        /// </summary>
        [StringLength(50)]
        public string LastName { get; set; }

        /// <summary>
        /// Địa chỉ người nhận
        /// </summary>
        [StringLength(200)]
        public string Line1 { get; set; }

        /// <summary>
        /// Address of the receiver
        /// </summary>
        [StringLength(200)]
        public string Line2 { get; set; }

        /// <summary>
        /// Day phone number of the recipient
        /// </summary>
        [StringLength(30)]
        public string DaytimePhoneNumber { get; set; }

        /// <summary>
        /// EnveningPhoneNumber of the receiver
        /// </summary>
        [StringLength(30)]
        public string EveningPhoneNumber { get; set; }

        /// <summary>
        /// Email of the receiver
        /// </summary>
        [StringLength(100)]
        public string Email { get; set; }

        /// <summary>
        /// Fax number of the receiver
        /// </summary>
        [StringLength(30)]
        public string FaxNumber { get; set; }

        /// <summary>
        /// Công ty/tổ chức
        /// </summary>
        [StringLength(100)]
        public string Organization { get; set; }

        /// <summary>
        /// Tax number
        /// </summary>
        [StringLength(50)]
        public string TaxNo { get; set; }

        /// <summary>
        /// Country Id
        /// </summary>
        public Guid? CountryId { get; set; }

        /// <summary>
        /// Country Code
        /// </summary>
        [StringLength(5)]
        public string CountryCode { get; set; }

        /// <summary>
        /// Country Name
        /// </summary>
        [StringLength(100)]
        public string CountryName { get; set; }

        /// <summary>
        /// State Id
        /// </summary>
        public Guid? StateId { get; set; }

        /// <summary>
        /// Code of the province, division
        /// </summary>
        [StringLength(50)]
        public string Province { get; set; }

        /// <summary>
        /// Name of the province, division
        /// </summary>
        [StringLength(50)]
        public string ProvinceName { get; set; }

        /// <summary>
        /// Code of the districts
        /// </summary>
        [StringLength(50)]
        public string District { get; set; }

        /// <summary>
        /// Name of the District
        /// </summary>
        [StringLength(100)]
        public string DistrictName { get; set; }

        /// <summary>
        /// The ward code
        /// </summary>
        [StringLength(50)]
        public string Ward { get; set; }

        /// <summary>
        /// Commune / ward school name
        /// </summary>
        [StringLength(100)]
        public string WardName { get; set; }

        /// <summary>
        /// Số nhà, ngõ, đường
        /// </summary>
        [StringLength(200)]
        public string Street { get; set; }

        /// <summary>
        /// MetaContentType names the kind of content held in MetadataContentObjs. The two are set
        /// together.
        /// </summary>
        public string MetaContentType { get; set; }

        /// <summary>
        /// This list may be null. The mapper in OrderAddressSaveCommandHandler allows null
        /// collections, so a null list stays null and is not replaced by an empty one.
        /// </summary>
        public List<MetadataValue> MetadataContentObjs { get; set; }
        /// <summary>
        /// IsSync is nullable, so null is a separate third state next to true and false.
        /// </summary>
        public bool? IsSync { get; set; }
    }
}
