/*
 * Mirrors service request responses in two forms. The short form holds only id and href and is
 * what MilestoneResponseViewModel references. The full form adds appointment times, status, CTN
 * details, onsite and offsite strings, images and a PDF file name. Its times stay strings, and the
 * CTN nests an address and an APIctnType.
 */
using System.Collections.Generic;

namespace Jallatia.Mobility.ViewModels
{
    public class ServiceRequestResponseViewModelShort
    {
        public int id { get; set; }
        public string href { get; set; }
    }

    public class ServiceRequestResponseViewModel
    {
        public int id { get; set; }
        public int expDuration { get; set; }
        public string apptStart { get; set; }
        public string apptEnd { get; set; }
        public string closeDate { get; set; }
        public APISRStatus status { get; set; }
        public APIctnResponse ctn { get; set; }
        public string technicalInfo { get; set; }

        public string onsite { get; set; }
        public string offsite { get; set; }

        public bool closureRequested { get; set; }
        /// <summary>
        /// srImages has no initialiser, so it stays null until it is assigned.
        /// </summary>
        public List<APISRImage> srImages { get; set; }
        public string pdfFileName { get; set; }
    }

    public class APIctnResponse
    {
        public string description { get; set; }
        public string id { get; set; }
        public string subject { get; set; }
        public APIctnAddressResponse ctnAddress { get; set; }
        public APIctnType ctnType { get; set; }
        public string href { get; set; }
    }

    public class APIctnAddressResponse
    {
        public string siteAddress1 { get; set; }
        public string siteAddress2 { get; set; }
        public string siteState { get; set; }
        public string siteCity { get; set; }
        public string siteZip { get; set; }
    }
}
