/*
 * Four internal kinds of DXF parsing: entities, tables, header and blocks.
 */
namespace CaldaRen.Dxf {
	enum ParseType {
		Entity,
		Table,
		Header,
		Blocks
	}
}
