// 游戏代码分在这些命名空间下的类都在全局命名空间
namespace Code.Common { }
namespace Code.Game { }
namespace Code.GameData { }
namespace Code.Data { }
namespace Code_Common { }
namespace Code_Data { }
namespace HuaXue.GameData { }
namespace DataBase { }
