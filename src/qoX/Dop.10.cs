/*
 * Holds lookup tables for a pair of trees, mapping Guid ids to iFk.TreeMapNode values and back,
 * with one pair of tables per tree. The constructor builds them once and four public getters read
 * them. Y9a also checks whether an id differs from its kvBk field.
 */
namespace qoX {
	public partial class Dop: pxsa.ixsu, System.IDisposable {
		public partial class Y9a {
			private class P9V {

				public System.Collections.Generic.Dictionary<System.Guid, iFk.TreeMapNode> Tvut() {
					return  firstNodesById;
				}

				/// <summary>
				/// The setters are private, so the tables are assigned only inside P9V, from the
				/// constructor.
				/// </summary>
				private void SetFirstNodesById(System.Collections.Generic.Dictionary<System.Guid, iFk.TreeMapNode> value) {
					this.firstNodesById = value;
					return ;
				}

				public System.Collections.Generic.Dictionary<System.Guid, iFk.TreeMapNode> uvuy() {
					return  secondNodesById;
				}

				private void SetSecondNodesById(System.Collections.Generic.Dictionary<System.Guid, iFk.TreeMapNode> value) {
					this.secondNodesById = value;
					return ;
				}

				public System.Collections.Generic.Dictionary<iFk.TreeMapNode, System.Guid> Svuv() {
					return  firstIdsByNode;
				}

				private void SetFirstIdsByNode(System.Collections.Generic.Dictionary<iFk.TreeMapNode, System.Guid> value) {
					this.firstIdsByNode = value;
					return ;
				}

				public System.Collections.Generic.Dictionary<iFk.TreeMapNode, System.Guid> yvuW() {
					return  secondIdsByNode;
				}

				private void SetSecondIdsByNode(System.Collections.Generic.Dictionary<iFk.TreeMapNode, System.Guid> value) {
					this.secondIdsByNode = value;
					return ;
				}

				/// <summary>
				/// Calls VxDz.txDm.oWct5B before building anything. It then fills the id-to-node
				/// tables with wYP.wYl.r0Kv and the node-to-id tables with wYP.wYl.e0Ks. The
				/// getters return these dictionaries themselves, so any caller's edits show in
				/// later reads.
				/// </summary>
				public P9V(wYP.wYl firstTree, wYP.wYl secondTree) {
					VxDz.txDm.oWct5B();
					this.SetFirstNodesById(wYP.wYl.r0Kv(firstTree));
					this.SetSecondNodesById(wYP.wYl.r0Kv(secondTree));
					this.SetFirstIdsByNode(wYP.wYl.e0Ks(firstTree));
					this.SetSecondIdsByNode(wYP.wYl.e0Ks(secondTree));
				}

				private System.Collections.Generic.Dictionary<System.Guid, iFk.TreeMapNode> firstNodesById;

				private System.Collections.Generic.Dictionary<System.Guid, iFk.TreeMapNode> secondNodesById;

				private System.Collections.Generic.Dictionary<iFk.TreeMapNode, System.Guid> firstIdsByNode;

				private System.Collections.Generic.Dictionary<iFk.TreeMapNode, System.Guid> secondIdsByNode;
			}

			/// <summary>
			/// Uses Guid value equality, so any id holding the same value as kvBk yields false.
			/// </summary>
			private bool lvW5(System.Guid id) {
				return id != this.kvBk;
			}
		}
	}
}
