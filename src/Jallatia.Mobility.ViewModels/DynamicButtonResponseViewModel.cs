namespace Jallatia.Mobility.ViewModels
{
    public class DynamicButtonResponseViewModel
    {
        public int id { get; set; }
        public string buttonText { get; set; }
        public string afterClickText { get; set; }
        public int clicksAllowed { get; set; }
        public int successClicks { get; set; }
    }
}
