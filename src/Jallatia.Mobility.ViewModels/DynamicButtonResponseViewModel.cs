using System.Collections.Generic;

namespace Jallatia.Mobility.ViewModels
{
    public class DynamicButtonResponseViewModel
    {
        public int id { get; set; }
        public string buttonText { get; set; }
        public string afterClickText { get; set; }
        public int clicksAllowed { get; set; }
        public int successClicks { get; set; }
        public DynamicButtonMdb mdb { get; set; }
    }

    public class DynamicButtonMdb
    {
        public List<DynamicButtonAction> actions { get; set; }
    }

    // An action is "callback" (the reason and text to ask with) or "apiCall" (the url to post to).
    public class DynamicButtonAction : ApiCallActionModel
    {
        public string type { get; set; }
        public bool showOptions { get; set; }
        public int selectedReasonId { get; set; }
        public string text { get; set; }
    }
}
