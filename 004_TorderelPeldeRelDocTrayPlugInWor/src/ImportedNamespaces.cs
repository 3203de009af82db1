/*
 * Namespaces of the product that the company mask's files import although none of their types is
 * used there; declaring them lets those imports resolve.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Business.ProgramPart { }
namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Data { }
namespace Torderel.PeldeRel.Interface.ExtensionPoints.WorkflowSteps { }
namespace Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Common { }
namespace PeldeRel.DataAccess.Services { }
namespace Torderel.PeldeRel.Data.DmsStammdaten { }
namespace Torderel.PeldeRel.Shared.Interfaces.Sperion { }
