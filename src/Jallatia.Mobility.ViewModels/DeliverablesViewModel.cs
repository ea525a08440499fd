/*
 * Groups a list of DeliverableViewModel with an err flag and ErrorMessage; the constructor starts
 * the list empty rather than null.
 */
using System.Collections.Generic;
using Jallatia.Mobility.Enums;

namespace Jallatia.Mobility.ViewModels
{
    public  class DeliverablesViewModel
    {
        public DeliverablesViewModel()
        {
            Deliverables = new List<DeliverableViewModel>();
        }

        public List<DeliverableViewModel> Deliverables { get; set; }

        public bool err { get; set; }
        public string ErrorMessage { get; set; }

    }
}
