// Namespaces that src only imports.
namespace KGFUtils { }
namespace KGFUtils.Settings { }
namespace RDNavigationData { }
namespace AssemblyCSharp { }
