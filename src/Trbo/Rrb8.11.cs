using System.Collections.Generic;
using Quaratia.Platform.Drawing;

namespace Trbo
{
	public partial class Rrb8
	{
		static Rrb8()
		{
			Mn8w=new Dictionary<ExitDirection,ExitDirection>{{ExitDirection.Shape1Lower,ExitDirection.Shape1Higher},{ExitDirection.Shape1Higher,ExitDirection.Shape1Lower},{ExitDirection.Shape2Lower,ExitDirection.Shape2Higher},{ExitDirection.Shape2Higher,ExitDirection.Shape2Lower},{ExitDirection.Null,ExitDirection.Null}};
			mn8M=new List<ExitDirection>{ExitDirection.Shape1Lower,ExitDirection.Shape2Lower,ExitDirection.Shape1Higher,ExitDirection.Shape2Higher};
			Rn8a=new List<ExitDirection>{ExitDirection.Shape1Higher,ExitDirection.Shape2Higher};
		}

		/// <summary>
		/// Builds the intersection nodes of the two windings and traverses them, collecting the segments passed along the way into loops.
		/// A loop is reversed when its first lower exit belongs to the first shape.
		/// </summary>
		/// <typeparam name="TSegment">The segment type of the two windings.</typeparam>
		/// <param name="firstLoops">The loops of the first winding.</param>
		/// <param name="secondLoops">The loops of the second winding.</param>
		/// <param name="firstShape">The first winding.</param>
		/// <param name="secondShape">The second winding.</param>
		/// <param name="overlaps">Pairs of segment indices of the two windings that overlap.</param>
		/// <returns>The traversed loops.</returns>
		private static List<List<TSegment>> gn8i<TSegment>(List<List<TSegment>> firstLoops,List<List<TSegment>> secondLoops,arSO.KrS5<TSegment> firstShape,arSO.KrS5<TSegment> secondShape,List<ValueTypes.ValuePair<int,int>> overlaps)
		where TSegment:vrx0.CrxQ
		{
			List<Rrb8> nodes=hnCK(firstLoops,secondLoops,firstShape,secondShape,overlaps);
			List<List<TSegment>> loops=new List<List<TSegment>>();
			while(true)
			{
				bool reverse=false,directionFound=false;
				List<TSegment> segments=new List<TSegment>();
				List<Rrb8> startNodes=FHt.jHD.c2ed(FHt.jHD.G2Em(nodes,h=>h.GoIo==0&&h.FoIS==0));
				int count=FHt.jHD.Count(startNodes);
				bool orientation=true;
				if(count>0)
				{
					Rrb8 node=FHt.jHD.First(startNodes),start=node;
					ExitDirection previous=ExitDirection.Null;
					while(true)
					{
						ExitDirection direction=Sn8S(node,previous,orientation);
						if(!directionFound&&sn08(direction))
						{
							directionFound=true;
							reverse=(direction==ExitDirection.Shape1Lower);
						}
						if(direction==ExitDirection.Null)
						{
							if(FHt.jHD.F2en(segments))
							{
								break;
							}
							int index=startNodes.IndexOf(node);
							if(index<0||index>=count-1)
							{
								break;
							}
							Rrb8 next=FHt.jHD.S21S(startNodes,index+1);
							start=next;
							node=next;
						}
						else
						{
							if(node.Dn8s[direction]==default(RelativeOrientation)||node.Dn8s[direction]==RelativeOrientation.Outwards)
							{
								orientation=fn85(node,direction);
							}
							if(node.Bn89[direction]!=null)
							{
								segments.Add(node.Bn89[direction] as TSegment);
							}
							node=node.XnCF(direction,false);
							previous=direction;
							if(node==start)
							{
								break;
							}
						}
					}
				}
				if(!FHt.jHD.F2en(segments))
				{
					break;
				}
				loops.Add(reverse?GrxU.urxJ.EcOc(segments):segments);
			}
			Vn8E(nodes,loops,true);
			return loops;
		}

		private static IEnumerable<List<LrK2.ErKC>> nn83(List<List<LrK2.ErKC>> first,List<List<LrK2.ErKC>> second)
		{
			List<Nrvm> decompose1=VnCD(first);
			List<Nrvm> decompose2=VnCD(second);
			List<Nrvm> decompose2Copy=decompose2;
			List<Nrvm> result=FHt.jHD.c2ed(FHt.jHD.G2Em(decompose1,x=>x.TIOC(decompose2Copy)));
			foreach(Nrvm item in result)
			{
				decompose1.Remove(item);
			}
			List<Nrvm> decompose1Copy=decompose1;
			List<Nrvm> separate=FHt.jHD.c2ed(FHt.jHD.G2Em(decompose2,x=>x.TIOC(decompose1Copy)));
			foreach(Nrvm item in separate)
			{
				decompose2.Remove(item);
			}
			foreach(Nrvm other in decompose2)
			{
				other.WIO1();
				List<Nrvm> next=new List<Nrvm>();
				foreach(Nrvm part in decompose1)
				{
					next.AddRange(en8c(part,other.yIOu));
					foreach(List<LrK2.ErKC> hole in other.EIOl)
					{
						next.AddRange(On82(part,hole));
					}
				}
				decompose1=next;
			}
			result.AddRange(decompose1);
			return anC8(result);
		}

		/// <summary>
		/// Determines which loops of the two windings intersect each other.
		/// </summary>
		/// <typeparam name="TSegment">The segment type of the two windings.</typeparam>
		/// <param name="thisWindingShape">The winding of the first operand.</param>
		/// <param name="otherWindingShape">The winding of the second operand.</param>
		/// <param name="thisCircuits">The loops of the first winding that intersect a loop of the second winding.</param>
		/// <param name="otherCircuits">The loops of the second winding that intersect a loop of the first winding.</param>
		/// <param name="overlaps">The overlapping segment pairs whose loops intersect.</param>
		private static void en8F<TSegment>(arSO.KrS5<TSegment> thisWindingShape,arSO.KrS5<TSegment> otherWindingShape,out List<List<TSegment>> thisCircuits,out List<List<TSegment>> otherCircuits,out List<ValueTypes.ValuePair<int,int>> overlaps)
		where TSegment:vrx0.CrxQ
		{
			int[] thisIndex=new int[thisWindingShape.Rc3X.Length];
			int[] otherIndex=new int[otherWindingShape.Rc3X.Length];
			for(int l=0;l<thisIndex.Length;l++)
			{
				thisIndex[l]=-1;
			}
			for(int m=0;m<otherIndex.Length;m++)
			{
				otherIndex[m]=-1;
			}
			int loopIndex;
			loopIndex=0;
			foreach(List<TSegment> loop in thisWindingShape.xc38)
			{
				foreach(TSegment segment in loop)
				{
					thisIndex[segment.TcO2]=loopIndex;
				}
				loopIndex++;
			}
			loopIndex=0;
			foreach(List<TSegment> loop in otherWindingShape.xc38)
			{
				foreach(TSegment segment in loop)
				{
					otherIndex[segment.TcO2]=loopIndex;
				}
				loopIndex++;
			}
			List<ValueTypes.ValuePair<int,int>> candidates=FHt.jHD.c2ed(InC1(thisWindingShape.Rc3X,otherWindingShape.Rc3X));
			List<ValueTypes.ValuePair<int,int>> intersectingLoops=new List<ValueTypes.ValuePair<int,int>>();
			bool collinear=false;
			foreach(ValueTypes.ValuePair<int,int> pair in candidates)
			{
				int thisLoop=thisIndex[pair.First];
				int otherLoop=otherIndex[pair.Second];
				if(FHt.jHD.b2eI(intersectingLoops,x=>x.First==thisLoop&&x.Second==otherLoop))
				{
					continue;
				}
				if(FHt.jHD.F2en(thisWindingShape.Rc3X[pair.First].PcGH(otherWindingShape.Rc3X[pair.Second],false,false,false))||FHt.jHD.F2en(thisWindingShape.Rc3X[pair.First].MFQA(otherWindingShape.Rc3X[pair.Second],1E-3,ref collinear)))
				{
					intersectingLoops.Add(new ValueTypes.ValuePair<int,int>(thisLoop,otherLoop));
				}
			}
			overlaps=new List<ValueTypes.ValuePair<int,int>>();
			foreach(ValueTypes.ValuePair<int,int> overlap in candidates)
			{
				if(FHt.jHD.b2eI(intersectingLoops,x=>x.First==thisIndex[overlap.First]&&x.Second==otherIndex[overlap.Second]))
				{
					overlaps.Add(overlap);
				}
			}
			thisCircuits=FHt.jHD.c2ed(FHt.jHD.Select(FHt.jHD.f2eV(FHt.jHD.Select(intersectingLoops,x=>x.First)),x=>thisWindingShape.xc38[x]));
			otherCircuits=FHt.jHD.c2ed(FHt.jHD.Select(FHt.jHD.f2eV(FHt.jHD.Select(intersectingLoops,x=>x.Second)),y=>otherWindingShape.xc38[y]));
		}

		private class zrvp:IComparer<Trxu.xrx6>
		{
			public int Compare(Trxu.xrx6 a,Trxu.xrx6 b)
			{
				irxv.srxh keyA=a.FcO5.WFQ8(a.YcOy);
				irxv.srxh keyB=b.FcO5.WFQ8(b.YcOy);
				if(!keyA.Ncjx()&&!keyB.Ncjx())
				{
					int result=new QrKu.SrK6(keyA).CompareTo(new QrKu.SrK6(keyB));
					if(result!=0)
					{
						return result;
					}
					if(a.FcO5.FcOg&&b.FcO5.FcOg)
					{
						return result;
					}
				}
				QrKu.SrK6 secondaryA=new QrKu.SrK6(a.FcO5.lFQ6(a.YcOy));
				QrKu.SrK6 secondaryB=new QrKu.SrK6(b.FcO5.lFQ6(b.YcOy));
				return secondaryA.CompareTo(secondaryB);
			}
		}

		/// <summary>
		/// Picks the exit direction in which traversal continues from the given node, or Null when none remains.
		/// </summary>
		private static ExitDirection Sn8S(object nodeObject,ExitDirection previousDirection,bool lastOrientation)
		{
			Rrb8 node=(Rrb8)nodeObject;
			ExitDirection lastDecision=previousDirection;
			if(!node.qn8d)
			{
				if(node.Pn86[lastDecision])
				{
					lastDecision=ExitDirection.Null;
				}
				return lastDecision;
			}
			ExitDirection taboo=Mn8w[lastDecision];
			List<ExitDirection> candidates=null;
			IEnumerable<ExitDirection> available=FHt.jHD.G2Em(mn8M,x=>node.Kn84[x]!=node.Bn8q[x]);
			if(sn08(lastDecision)||lastDecision==ExitDirection.Null)
			{
				candidates=FHt.jHD.c2ed(FHt.jHD.G2Em(available,x=>sn08(x)));
				if(node.Qn8T&&!FHt.jHD.F2en(candidates))
				{
					candidates=FHt.jHD.c2ed(FHt.jHD.G2Em(available,x=>x!=node.Mn8H));
				}
				if(FHt.jHD.Count(candidates)==1)
				{
					return FHt.jHD.First(candidates);
				}
			}
			if(!sn08(lastDecision)&&!FHt.jHD.L2ec(candidates))
			{
				candidates=FHt.jHD.c2ed(FHt.jHD.G2Em(available,x=>x!=taboo));
				if(node.zn8f&&!FHt.jHD.F2en(candidates))
				{
					candidates=FHt.jHD.c2ed(FHt.jHD.G2Em(available,x=>x!=node.Mn8H));
				}
				if(FHt.jHD.Count(candidates)==1)
				{
					return FHt.jHD.First(candidates);
				}
			}
			if(FHt.jHD.F2en(candidates))
			{
				List<ExitDirection> preferred=FHt.jHD.c2ed(FHt.jHD.G2Em(candidates,x=>node.Ln8D[x]&&x!=taboo));
				if(preferred.Count==1||lastDecision==ExitDirection.Null)
				{
					return preferred[0];
				}
				List<ExitDirection> pool=FHt.jHD.F2en(preferred)?preferred:candidates;
				List<ExitDirection> narrowed=FHt.jHD.c2ed(FHt.jHD.G2Em(pool,x=>x!=node.Mn8H&&x!=taboo));
				if(FHt.jHD.Count(narrowed)==1)
				{
					return narrowed[0];
				}
				return FHt.jHD.First(pool);
			}
			if(lastDecision!=ExitDirection.Null&&!node.Pn86[lastDecision]&&node.Dn8s[lastDecision]==RelativeOrientation.Parallel)
			{
				return lastDecision;
			}
			List<ExitDirection> fallback=FHt.jHD.c2ed(FHt.jHD.G2Em(available,x=>node.Bn89[x]!=null));
			if(FHt.jHD.F2en(fallback))
			{
				return FHt.jHD.First(fallback);
			}
			return ExitDirection.Null;
		}

		private static bool fn85(object node,ExitDirection direction)
		{
			return((Rrb8)node).Kn84[direction]!=0^!sn08(direction);
		}

		/// <summary>
		/// Combines the circuits of two windings. Circuits for which cnU1 holds are passed through unchanged,
		/// the others are combined with the circuits of the other winding in both directions.
		/// </summary>
		/// <param name="first">Circuits of the first winding</param>
		/// <param name="second">Circuits of the second winding</param>
		/// <returns>The combined circuits.</returns>
		public static List<List<prKE.frKT>> on8y(List<List<prKE.frKT>> first,List<List<prKE.frKT>> second)
		{
			List<List<prKE.frKT>> firstRest=new List<List<prKE.frKT>>();
			List<List<prKE.frKT>> secondRest=new List<List<prKE.frKT>>();
			List<List<prKE.frKT>> passThrough=new List<List<prKE.frKT>>();
			foreach(List<prKE.frKT> circuit in first)
			{
				if(prKE.frKT.cnU1(circuit))
				{
					passThrough.Add(circuit);
				}
				else
				{
					firstRest.Add(circuit);
				}
			}
			foreach(List<prKE.frKT> circuit in second)
			{
				if(prKE.frKT.cnU1(circuit))
				{
					passThrough.Add(circuit);
				}
				else
				{
					secondRest.Add(circuit);
				}
			}
			List<List<prKE.frKT>> result = Gn81(firstRest, secondRest) ?? new List<List<prKE.frKT>>();
			List<List<prKE.frKT>> reverse = Gn81(secondRest, firstRest) ?? new List<List<prKE.frKT>>();
			result.AddRange(reverse);
			result.AddRange(passThrough);
			return result;
		}

		private partial class Nrvm
		{
			internal List<LrK2.ErKC> yIOu;
			internal List<List<LrK2.ErKC>> EIOl;
			internal DrxM.prxs yIOR;
			internal void WIO1()
			{
				List<List<LrK2.ErKC>> outer=new List<List<LrK2.ErKC>>();
				outer.Add(yIOu);
				drnJ.trno.wcEC(ref outer);
				drnJ.trno.icEt(outer);
				drnJ.trno.wcEC(ref EIOl);
				drnJ.trno.icEt(EIOl);
			}
		}
	}
}
