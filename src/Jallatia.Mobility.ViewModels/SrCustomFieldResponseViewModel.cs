/*
 * Describes an SR custom field with a rank, an active flag, a name, and the APIfieldType also used
 * by milestone fields.
 */
namespace Jallatia.Mobility.ViewModels
{
    public class SrCustomFieldResponseViewModel
    {
        public int id { get; set; }
        public int rank { get; set; }
        public APIfieldType fieldType { get; set; }
        public bool active { get; set; }
        public string fieldName { get; set; }
    }
}
