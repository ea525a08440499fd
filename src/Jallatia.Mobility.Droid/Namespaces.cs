// Namespaces the screens import that declare nothing.
namespace Jallatia.Mobility.Cells { }
namespace Jallatia.Mobility.DataModels { }
namespace Jallatia.Mobility.MetaData { }
namespace Jallatia.Mobility.Models { }
namespace Jallatia.Mobility.Droid.ObjectManagers { }
namespace jallatia.Mobility.Droid { }
