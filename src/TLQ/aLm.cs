/*
 * Wraps a replacement of a diagram's graph, read by wFbF and set by KFbh, as an edit holding a
 * redo graph and an undo graph. The factories mostly build the redo graph on a copy and keep the
 * current graph for undo. sg8y and Hg8k return null when nothing changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CL3;
using CR0;
using FRF;
using mRL;
using rR8;
using SzW;

namespace TLQ
{
	/// <summary>
	/// Undo returns us to an old state graph and adaptive views but we 
	/// want to restore the state of the target diagram to the state it 
	/// was when we undid.
	/// </summary>
	public class aLm : EditBase
	{
		private readonly NRt diagram;

		private URa redoGraph;

		private readonly URa undoGraph;

		private aLm(NRt diagram, URa redoGraph, URa undoGraph)
			: base(true)
		{
			this.diagram = diagram;
			this.redoGraph = redoGraph;
			this.undoGraph = undoGraph;
		}

		public static aLm sg8y(object diagram, IEnumerable<sR1> states)
		{
			URa graph = (URa)((NRt)diagram).wFbF().Copy();
			// A zero result from q2Nf means no edit is created, and the caller gets null.
			if (graph.q2Nf(states.Select(state => state.vngU()).ToList()) == 0)
			{
				return null;
			}
			return new aLm((NRt)diagram, graph, ((NRt)diagram).wFbF());
		}

		public static IEnumerable<aLm> Pg8J(object diagram, IEnumerable<cRQ> frags)
		{
			NRt page = (NRt)diagram;
			URa graph = page.wFbF();
			foreach (cRQ frag in frags)
			{
				// wg8d never reassigns graph, so every fragment works on its own copy of the graph
				// read once above. The edits are built lazily as the sequence is enumerated.
				yield return wg8d(page, ref graph, frag, null);
			}
		}

		public static aLm og84(object diagram, object frag, IEnumerable<sR1> states = null)
		{
			URa graph = ((NRt)diagram).wFbF();
			return wg8d(diagram, ref graph, frag, states);
		}

		private static aLm wg8d(object diagram, ref URa graph, object frag, IEnumerable<sR1> states = null)
		{
			Dictionary<Guid, Guid> idMap;
			URa copy = (URa)graph.Copy(graph.TngZ(), out idMap);
			// Points the fragment's Root at the matching id in the copy, which changes the
			// caller's fragment object.
			if (idMap.ContainsKey(((cRQ)frag).Root))
			{
				((cRQ)frag).Root = idMap[((cRQ)frag).Root];
			}
			// j2NZ runs once per state id. A non-null empty list never calls it, while null calls
			// it once with no state.
			if (states != null)
			{
				foreach (sR1 state in states)
				{
					copy.j2NZ((cRQ)frag, new Guid?(state.vngU()));
				}
			}
			else
			{
				copy.j2NZ((cRQ)frag, null);
			}
			return new aLm((NRt)diagram, copy, graph);
		}

		public override IEnumerable<rz2> EditedOuterObjects
		{
			get
			{
				yield return diagram.FFVG();
			}
		}

		public static aLm Hg8k(object diagram)
		{
			bool changed;
			URa graph = ((NRt)diagram).C2zk(out changed);
			if (!changed)
			{
				return null;
			}
			return new aLm((NRt)diagram, graph, ((NRt)diagram).wFbF());
		}

		public static aLm hg8A(object diagram)
		{
			Dictionary<Guid, Guid> idMap;
			URa current = ((NRt)diagram).wFbF();
			URa graph = (URa)current.Copy(current.TngZ(), out idMap);
			return new aLm((NRt)diagram, null, graph);
		}

		public override void Commit()
		{
			// With no redo graph (from hg8A), the first Commit only snapshots the diagram's
			// current graph and skips base.Commit. Later Commits install that snapshot.
			if (redoGraph == null)
			{
				redoGraph = diagram.wFbF();
				return;
			}
			diagram.KFbh(redoGraph);
			base.Commit();
		}

		public override void RollBack()
		{
			diagram.KFbh(undoGraph);
			base.RollBack();
		}
	}
}
