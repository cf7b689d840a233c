// Namespaces that scripts from other versions of the program import; no type is taken from them here.
namespace Battle_Message { }
namespace TankClient { }
namespace OurGame.GlobalVariable { }
namespace DotNetXmlClient { }
namespace CellEncryptTemp.Tools { }
namespace ithappy { }
namespace SocketProtocolFunc { }
namespace GameProtocol.MsgID { }
