// Namespaces that files of this project import but from which they use no type. A namespace with no types does not
// reach across assemblies, so they are declared here: the ISI data model of Nokia's ISI adaptation libraries, the older
// Connectivity and accessory-framework ISI messaging, and Chi/Marvin parts that are not here.

namespace Nokia.IsiAdaptation.DataModel.Fields { }

namespace Nokia.IsiAdaptation.DataModel.Frames { }

namespace Nokia.Connectivity.IsiMessaging { }

namespace Nokia.Connectivity.MessagingU { }

namespace Nokia.RD.AccessoryFramework.isiwrapper.Common { }

namespace Nokia.RD.AccessoryFramework.isiwrapper.Messaging { }

namespace Nokia.Chi.EntityBasedCommunication { }

namespace Nokia.Chi.TestCase.Nta2 { }

namespace Nokia.Marvin.ChiLib { }

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Utilites { }
