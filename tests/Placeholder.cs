namespace ToolShop.Tests { }
