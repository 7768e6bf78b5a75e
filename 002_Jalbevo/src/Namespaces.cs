// Namespaces that files import and that hold nothing the build uses.
namespace Jalbevo.EnumDic { }
namespace Jalbevo.Local { }
namespace Stores { }
namespace Fennorel { }
