/*
 * Merges one design document's changes into another. MergeChanges loads three documents: one from
 * Uqc7.agK7 and two from package paths via LoadDesignDocFromPath. For the Sitemap and Region trees
 * it finds ids to place, reposition, drop or rename using the ModifySet overloads, RootThirdRight
 * and RenameSet. It then reconciles library lists and the master and offline library ids,
 * recording flags on an Otu.jt6 result. The tree helpers share dictionaries from fIG.OIq that map
 * id to node and node to id, use FoldEntity to find the matching parent in the other tree, and
 * place nodes by index with eguA.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using gD8;

namespace gD8
{
    partial class eDa
    {
        public partial class tFx
        {
            /// <summary>
            /// Opens the stream returned by store.BF6H for the path, wraps it with HfI.sf9.F2yx and
            /// loads it with Uqc7.LoadDocument; the `as` cast yields null when the loaded object is
            /// not a CRD.DesignDocument.
            /// </summary>
            CRD.DesignDocument LoadDesignDocFromPath(string[] curPkgPath,UfB.If0 store)
            {
// The timing scope spans the whole load, including the return from inside the nested blocks,
// because using disposes on every exit path.
using (tXp.aXM.Time(fraD.xraI.qESJ(364416)))
            {
                using (Stream input = store.BF6H(curPkgPath))
                {
// Nested usings dispose in reverse order, so the wrapping stream is closed before the store stream
// it reads from.
using (Stream axinput = HfI.sf9.F2yx(input))
            {
            {            var package1=Uqc7.LoadDocument(axinput,null,false,null);
            return package1 as CRD.DesignDocument;
}
            }
            } 
            return null;
            }
            }
            /// <summary>
            /// Delegates to the four-argument overload with an empty reparented list, so no ids are
            /// held back.
            /// </summary>
            static List<Guid> ModifySet(object t1,object t2,object t3)
            {
                return ModifySet(t1,t2,t3,new List<Guid>());
            }
            /// <summary>
            /// The first tree's ids that the second and third trees lack; the reparented ids are
            /// also removed, so those are never placed.
            /// </summary>
            static List<Guid> ModifySet(object t1,object t2,object t3,IEnumerable<Guid> reparented)
            {
                    var m1 = kqY4(t1);
                    var m2 = new BGc.IGt<Guid>(kqY4(t2));
                    var m3 = new BGc.IGt<Guid>(kqY4(t3));
                    var r3 = new BGc.IGt<Guid>(reparented);
                    // The result of these chained calls is both iterated for placement and
                    // returned, so callers get exactly the ids that the loop below places into t2.
                    var curmods=FHt.jHD.c2ed<Guid>( FHt.jHD.I2EZ<Guid>( FHt.jHD.I2EZ<Guid>(  FHt.jHD.I2EZ<Guid>(m1,m2),m3),r3));
                    // Maps each id of t1 to its node; an id in curmods that is not a key throws
                    // KeyNotFoundException.
                    var presmap=fIG.OIq.XgJV(t1);
                    foreach(var id in curmods)
                    {   
                        var ent=presmap[id];
                        // Finds in t2 the counterpart of the nearest ancestor of ent that exists
                        // there, or t2's root when none does.
                        var par=FoldEntity(t1,t2,ent);
                        var par2=(ent.IndexInParent!=0)?par.pguy():par.MguJ(0);                         
                        // dd2 is the document behind t2 and cdd2 the one behind t1; entities are
                        // copied from the latter into the former.
                        var dd2=(CRD.DesignDocument)(object)((MryA.pryg)t2).pFVH();
                        var cdd2=(CRD.DesignDocument)(object)((MryA.pryg)t1).pFVH();
                        var f=((fIG.OIq)t1).agJs(ent);
                        // Folder-like C9U entries are recreated in t2 with the same id and name,
                        // rather than copied from t1's document.
                        if(f is m9H.C9U cf)
                        {
                            ((fIG.OIq)t2).LFif(par2,new m9H.C9U(((MryA.pryg)t2).TngZ(),cf.Name){FolderId=id});
                        }
                        else
                        {
                            ((fIG.OIq)t2).LFif(par2,(object)id);
                            // Other entries need both a tree node and a document entity in t2, so
                            // t1's entity is passed through KngJ for dd2 and added with GnOT after
                            // the node is inserted.
                            dd2.GnOT((MzC.xzO)(object)cdd2.UnOh(id).KngJ(dd2,false));
                        }
                    }
            return curmods;
            }
           /// <summary>
           /// Repositions in t2 the nodes that t1 and t4 share and returns the ids it moved. With
           /// movemoved true, every id of t1 found in t4 is handled. With false,
           /// ElderOrNextSiblingMoved runs first and ids that IsModifiedDrs reports are skipped.
           /// </summary>
           static List<Guid> ModifySet(object t1,object t2,object t3,object t4,
                BGc.IGt<Guid> chset,bool movemoved)
           {
                    // m1 and m2 map id to node for t1 and t2, and m5 and m6 map node to id, so
                    // parents can be compared by id across trees.
                    var m1=fIG.OIq.XgJV(t1);
                    var m2=fIG.OIq.XgJV(t2);
                    var m5=fIG.OIq.LgJD(t1);
                    var m6=fIG.OIq.LgJD(t2);
                    var m3=kqY4(t1);
                    var s3=new BGc.IGt<Guid>(m3);
                    var s4=new BGc.IGt<Guid>(kqY4(t4));
                    var Modset=new List<Guid>();
                    var Unmodified=new List<Guid>(); 
                   if(!movemoved)
                   {
                    Unmodified.AddRange(ElderOrNextSiblingMoved(t1,t2,t4,chset,s3,s4,m2,m5,m6));
                   }
                    // tp pairs t3 with t4 and is only consulted by IsModifiedDrs when movemoved is
                    // false.
                    var tp=new tFx.sF3((fIG.OIq)t3,(fIG.OIq)t4);                    
                    //--Find modified
                    foreach(var id in m3)
                    {
                        if(movemoved)
                        {
                            if(s4.Contains(id))
                            Modset.Add(id);
                        }
                        else
                        {
                            if(s4.Contains(id)&&!IsModifiedDrs(id,tp))
                            Modset.Add(id);
                        }
                    }
                    foreach(var id in Modset)
                    {
                        var c1=m1[id];
                        var c2=m2[id];
                        var p1=c1.ParentNode;
                        var p2=c2.ParentNode;
                        
                        // When both parents are roots, or both are non-root with the same id, the
                        // node keeps its parent and only its sibling order is repaired. Otherwise
                        // it is moved under a new parent. The first check stops m5 and m6 lookups
                        // when only one parent is a root.
                        bool checkinft=p1.Rgux()==p2.Rgux();
                        if(checkinft && (p1.Rgux() && p2.Rgux() ||
                            m5[p1]==m6[p2]))
                        {
                            Unmodified.AddRange(SibMoved(id,s3,m1,m2,m5,m6));
                        }
                        else
                        {
                            MoveModInSitePosition(id,t1,t2,s3,m1,m2,m5,m6);
                            // Unlike the sibling branch, which returns an id only when it moved
                            // the node, this branch always counts the id.
                            Unmodified.Add(id);
                        }
                    }

            return Unmodified;
           }
           /// <summary>
           /// reorder preserve for elder and younger sibling
           /// </summary>
           private static IEnumerable<Guid>  SibMoved(Guid id,BGc.IGt<Guid> s3,
            Dictionary<Guid,s9X.g9f> m1,
            Dictionary<Guid,s9X.g9f> m2,
            Dictionary<s9X.g9f,Guid> m5,
            Dictionary<s9X.g9f,Guid> m6)
           {
                
                // c1 and p1 come from t1 and c2 and p2 from t2; c2 is the node that may be moved.
                var c1=m1[id];
                var c2=m2[id];
                var p1=c1.ParentNode;
                var p2=c2.ParentNode;
                var pos1=c1.IndexInParent;
                var pos2=c2.IndexInParent;
                
                // A node that is first in both trees already keeps its relative order, so nothing
                // moves.
                if(pos1==0 && pos2==0 ){return new List<Guid>();}
                //new is 0,old is not,set old position by old parent's new child postion order
                if(pos1==0)
                {
                    int oldpos=0;
                    // Looks for the first child of p2 whose id also exists in t1. If none is
                    // found, oldpos ends at tguf(), and c2 goes to that final index; for example,
                    // with three children and none in s3, eguA(p2,3).
                    for(;oldpos<p2.tguf();oldpos++)
                    {
                        var gui=m6[p2.Children[oldpos]];
                        if(s3.Contains(gui)){break;}
                    }
                    if(oldpos==p2.tguf())
                    {
                        c2.eguA(p2,oldpos);
                    }
                }
                else
                {
                    // Walks back through c1's elder siblings in t1 to find the nearest one that
                    // also sits under c2's parent in t2, to use as an anchor.
                    int cur=pos1-1;
        
                    while(cur>=0)
                    {
                        var prev=m5[p1.Children[cur]];
                        s9X.g9f c;
                        if(m2.TryGetValue(prev,out c))
                        {
                            c=   m2[prev];
                            // Anchors under a different parent in t2 say nothing about order
                            // within p2, so they are skipped.
                            if(c.ParentNode!=c2.ParentNode)
                            {
                                cur--;
                                continue;
                            }
                            var cpos=c.IndexInParent;
                            // c2 already comes after the anchor, so the order agrees and nothing
                            // moves.
                            if(pos2>=cpos ){
                                break;
                            }
                            else
                            {
                                
                                // Example: t1 order A,B,X and t2 order X,B. The anchor B has cpos
                                // 1 and pos2 is 0, so X is placed at index 2 and its id is
                                // returned.
                                c2.eguA(p2,cpos +1 );
                                return FHt.jHD.B2eT<Guid>(id);
                            }
                        }
                        else
                        {
                            cur--;
                        }
                    }
                    
                }
                return new List<Guid>();

           }

            /// <summary>
            /// Places t2's copy of id under the parent matching t1's parent, or under t2's root
            /// when t1's parent is a root. It keeps the node after its nearest earlier sibling from
            /// t1 that exists in t2.
            /// </summary>
            private static void MoveModInSitePosition(Guid id,object t1,object t2,BGc.IGt<Guid> s3,
            Dictionary<Guid,s9X.g9f> m1,
            Dictionary<Guid,s9X.g9f> m2,
            Dictionary<s9X.g9f,Guid> m5,
            Dictionary<s9X.g9f,Guid> m6)
            {
                    var c1=m1[id];
                    var c2=m2[id];
                    var p1=c1.ParentNode;
                    
                    int pos1=c1.IndexInParent;    
                    var newparent=!p1.Rgux()?FoldEntity( t1, t2,c1):c2.Tree;
                    // An empty parent has only one valid index.
                    if(newparent.tguf()==0)
                    {
                        c2.eguA(newparent,0);
                        return;
                    }
                    
                    if(pos1==0)
                    {
                        if(newparent.tguf()==0)
                        {
                            c2.eguA(newparent,0);
                            return;
                        }
                        // A first child in t1 goes before the first child of newparent whose id
                        // exists in t1, or at the end if none does.
                        int ii=0;
                        for(;ii<newparent.tguf();ii++)
                        {
                            var sibid=m6[newparent.Children[ii]];
                            if(s3.Contains(sibid))
                            {
                                break;
                            };
                        }
                        c2.eguA(newparent,ii);
                        return;
                        
                    }
                    else
                    {    
                        var prev=m5[p1.Children[pos1-1]];
                        s9X.g9f c=null;
                        
                        int cur=pos1-1;
                        
                        // Steps back through p1's children until one resolves in t2. When the loop
                        // stops because cur reached -1, no anchor was taken and the fallback below
                        // is used.
                        while(cur>=0 && !m2.TryGetValue(prev,out c) )
                        {
                            prev=m5[p1.Children[cur]];
                            cur--;
                        }
                        if(cur==-1)
                        {           
                            // Same fallback as for a first child: before the first sibling whose
                            // id exists in t1, else at the end.
                            int o=0;
                            for(;o<newparent.tguf();o++)
                            {
                            
                                var gui=m6[newparent.Children[o]];
                                if(s3.Contains(gui))
                                {
                                    break;
                                }
                            }
                            c2.eguA(newparent,o);
                            return;
                        }
                        if( c!=null)
                        {
                        
                            // The node goes right after the anchor, using the anchor's index in
                            // t2.
                            c2.eguA(newparent,c.IndexInParent +1 );
                        }
                    }

            }
            /// <summary>
            /// Moves to index 0 of their matching parent those nodes of t2 whose ids pass the set
            /// operations below. It returns their ids. Only the movemoved false path of ModifySet
            /// calls it, and MergeChanges always passes true.
            /// </summary>
            static List<Guid> ElderOrNextSiblingMoved(object t1,object t2,object t4,
                BGc.IGt<Guid> chset,
                BGc.IGt<Guid> m3,
                BGc.IGt<Guid> m4,
                Dictionary<Guid,s9X.g9f>  m2,
                Dictionary<s9X.g9f,Guid> m5,
                Dictionary<s9X.g9f,Guid> m6)
            { 
                var Unmodified=new List<Guid>();
                            // m4 and m3 here are the id sets of t4 and t1 passed in by ModifySet.
                            var s10=m4.V2uc(m3);
                            var RSibSet=new BGc.IGt<Guid>();
                            foreach(var id in s10)
                            {
                                if(m2.ContainsKey(id))
                                {
                                    // Collects the ids of the RguZ() nodes of each selected node
                                    // in t2 into RSibSet.
                                    var forms=m2[id].RguZ();                                
                                    foreach(var v3 in forms)
                                    {
                                        RSibSet.Add(m6[v3]);
                                    }
                                }
                            }
                            var b1=FHt.jHD.H2ey<Guid>(s10,chset);
                            var b2=RSibSet.V2uc(b1);
                            foreach(var id in kqY4(t2))
                            {                        
                                if(FHt.jHD.D21i<Guid>(b2,id))
                                {
                                        var cur=m2[id];                                
                                        // FoldEntity with the trees swapped returns a node of t1,
                                        // so m5 gives its id and m2 turns that back into the
                                        // matching t2 node.
                                        var par=FoldEntity(t2,t1,cur);
                                        var nxty=!par.Rgux()? m2[m5[par]]:((fIG.OIq)t2).Tree;
                                        
                                        cur.eguA(nxty,0);
                                        Unmodified.Add(id);
                                }
                                
                            }  
                            return Unmodified    ;
            }
             /// <summary>
             /// Finds ids present in t2 and t4 but not in t1 and not in moving, in reverse of t2's
             /// order. For each one that IsModifiedDrs does not report, it calls bnOf on the
             /// document for non-C9U entries, calls SgJZ on its t2 node, and returns it.
             /// </summary>
             static List<Guid> RootThirdRight(object t1,object t2,object t3,object t4,
                 BGc.IGt<Guid> moving)
             {
                 var moved=new List<Guid>();
                 var curscope=kqY4(t1);
                 var subscope=kqY4(t4);
                 var realmods=kqY4(t2);
                 var subscope3=new BGc.IGt<Guid>( curscope);
                 var subscope4=new BGc.IGt<Guid>( subscope);
                 var presmap=fIG.OIq.XgJV(t2);
                 var forgmove =new List<Guid>();
                 foreach(var id in realmods)
                 {
                     // In MergeChanges, t2 and t4 are the same tree, so this reduces to ids that
                     // are new relative to t1 and not in moving.
                     if( !subscope3.Contains(id) && subscope4.Contains(id) && !moving.Contains(id))
                     forgmove.Add(id);
                 }
                 forgmove.Reverse();
                var rt=new tFx.sF3((fIG.OIq)t3,(fIG.OIq)t4);
                 foreach(var id in forgmove)
                 {
                     
                     if(IsModifiedDrs(id,rt))
                     continue;
                     var cur=presmap[id];
                     // Only non-C9U entries have a document entity, so only they go through bnOf
                     // before their node is handled.
                     if(((fIG.OIq)t2).GgJQ(id) as m9H.C9U==null)
                     {
                        ((CRD.DesignDocument)(object)((MryA.pryg)t2).TngZ()).bnOf(id);
                     }
                    
                     ((fIG.OIq)t2).SgJZ(cur);
                     moved.Add(id);
                 }
                 return moved;
             }
            /// <summary>
            /// Reports true when id is missing from either tree of the pair, its parents differ, or
            /// an elder sibling in the second tree sits after it in the first tree.
            /// </summary>
            static bool  IsModifiedDrs(Guid id,object r2) {

                    var memory1=((tFx.sF3)r2).kqIP();
                    var memory3=((tFx.sF3)r2).TqIM();
                    var memory5=((tFx.sF3)r2).DqIV();
                    var memory6=((tFx.sF3)r2).AqIv();


                    // An id absent from either tree counts as modified.
                    if(!memory3.ContainsKey(id))
                    {
                        return true;
                    }
                    

                    if(!memory1.TryGetValue(id,out var m1))
                    {
                        return true;
                    }
                    var m3=memory3[id];
                   
                    var mparnt=m1.ParentNode;
                    var id6=m3.ParentNode;
                    // One parent being a root while the other is not means the node changed
                    // parent.
                    if(mparnt.Rgux()!=id6.Rgux())
                    {
                        return true;
                    }
                    // Two non-root parents are compared by id through memory5 and memory6; two
                    // root parents pass.
                    if(!(mparnt.Rgux() && id6.Rgux()) &&  
                    !(memory5[mparnt]==memory6[id6])
                    )
                    {
                        return true;
                    }

                    var pos1=m1.IndexInParent;
                    var pos3=m3.IndexInParent;
                    // First child in both trees: order cannot have changed.
                    if(pos1==0 && pos3==0)
                    {
                        return false;
                    }
                    // Example: in the second tree the siblings are [A,X] with X at index 1, and in
                    // the first tree X is at 0 and A at 2. A's index 2 is greater than 0, so the
                    // order flipped and the method returns true.
                    for(int cur=pos3-1;cur>=0;cur--)
                    {
                        var sib=memory6[id6.Children[cur]];
                        if(memory1.TryGetValue(sib,out var s1) && pos1<s1.IndexInParent)
                        {
                            return true;
                        }
                    }
                    
                    return false;
            }
            /// <summary>
            /// For each id in t2, restores t1's name when t2 and t3 agree on a name that differs
            /// from t1's. It returns the ids changed. In MergeChanges, t2 and t3 are the same tree,
            /// so any name differing from before1 is reset.
            /// </summary>
            private List<Guid> RenameSet(fIG.OIq t1,fIG.OIq t2,fIG.OIq t3)
            {
                    var m2=fIG.OIq.LgJD(t2);
                    var renamed=new List<Guid>();
                    var dd1=(CRD.DesignDocument)(object)t1.pFVH();
                    var dd2=(CRD.DesignDocument)(object)t2.pFVH();
                    var dd3=(CRD.DesignDocument)(object)t3.pFVH();
                    foreach(var id in m2.Values)
                    {
                        var f=t2.GgJQ(id);
                        // A Guid entry points to a document entity whose name is read with jnjj
                        // and written with inj7. Any other entry is cast to C9U, which throws if
                        // it is of another type.
                        if(f is Guid)
                        {
                            // Ids for which pqqo(id).JgZD() is true are left unrenamed.
                            if(!pqqo(id).JgZD())
                            {
                                var e2=dd2.UnOh(id);
                                var e1=dd1.UnOh(id);
                                var e3=dd3.UnOh(id);
                                // Both other versions must exist; an entry missing from t1 or t3
                                // keeps its name.
                                if(e1!=null && e3!=null)
                                {
                                    string n2=e2.jnjj();
                                    string n1=e1.jnjj();
                                    string n3=e3.jnjj();
                                    // Example: n1 "Home", n2 and n3 "Start" gives e2 the name
                                    // "Home".
                                    if(n2==n3 && n2!=n1)
                                    {
                                        renamed.Add(id);
                                        e2.inj7(n1);
                                    }
                                }
                            }
                        }
                        else
                        {
                            var cf=(m9H.C9U)f;
                            var cf1=t1.GgJQ(id) as m9H.C9U;
                            var cf3=t3.GgJQ(id) as m9H.C9U;
                            if(cf1!=null && cf3!=null)
                            {
                                string n2=cf.Name;
                                string n1=cf1.Name;
                                string n3=cf3.Name;
                                if(n2==n3 && n2!=n1)
                                {
                                    renamed.Add(id);
                                    cf.Name=n1;
                                }
                            }
                        }
                    }
                    return renamed;
            }
            /// <summary>
            /// Returns the node of h2 that matches h3's nearest non-root ancestor, matched by
            /// comparing bFit values. It returns h2's root when no ancestor has a match.
            /// </summary>
            static s9X.g9f FoldEntity(object h1,object h2,object h3)
            {
                        //搜索对应的父节点
                    var n4=((s9X.g9f)h3).ParentNode;
                    var dcur1=((fIG.OIq)h2).Tree;
                    while(!n4.Rgux())
                    {
                      var nextps=((fIG.OIq)h1).bFit(n4);
                        int net1=0;
                        for(;net1<dcur1.RguZ().Length;net1++)
                        {
                                var ccur=dcur1.RguZ()[net1];
                                
                                if(!ccur.Rgux() && ((fIG.OIq)h2).bFit(ccur)==nextps)
                                {
                                        return ccur;
                                    
                                }
                        }
                        //不在树结构不管迭代
                        n4=n4.ParentNode;

                    }

                    return dcur1;
            }
            /// <summary>
            /// Applies before1's changes to the document at ff1 (m1), using before2 from ff2 for
            /// library comparisons. Flags on result record which areas changed, and the ids
            /// collected in fordel are handed over at the end.
            /// </summary>
            private Otu.jt6 MergeChanges    (IEnumerable<Guid> ts)
            {
                Otu.jt6 result=new Otu.jt6();
                var fordel=new  List<Guid>();
                var p6=Xqcq;
                var ff1=p6.Path;
                var p7=bqcg;
                var ff2=p7.Path;
                
                // before1 comes from Uqc7.agK7, while before2 and m1 are loaded from the two
                // package paths through the same Eqns() store.
                var before1=Uqc7.agK7();
                var before2=LoadDesignDocFromPath(ff2,Eqns());
                var m1=LoadDesignDocFromPath(ff1,Eqns());
                

                result.TgTD(FqYU(before2,before1,m1));


                var sfts=new List<Guid>(bqqD( new List<Guid>(ts)));
                // Every tree-merge call passes m1's tree as the second, third and fourth argument,
                // so m1 is compared with itself as well as with before1.
                var ShMod=    ModifySet(before1.Sitemap,m1.Sitemap,m1.Sitemap,sfts);
              // movemoved is true and chset empty, so ElderOrNextSiblingMoved and IsModifiedDrs
              // are skipped here and every before1 sitemap id found in m1 is repositioned.
              var  ShUnMod= ModifySet(before1.Sitemap, m1.Sitemap, m1.Sitemap, m1.Sitemap,new BGc.IGt<Guid>(),true);
                var ShRoot= RootThirdRight(before1.Sitemap, m1.Sitemap, m1.Sitemap, m1.Sitemap,new BGc.IGt<Guid>());
                    var ShRename=RenameSet(before1.Sitemap,m1.Sitemap,m1.Sitemap);
                    List<Guid> shRdel=new List<Guid>();
                    // Ids placed into m1 that have an entity in before1 are also collected for
                    // fordel.
                    foreach(var i in ShMod)
                    {
                        if(before1.UnOh(i)!=null)
                        shRdel.Add(i);
                    }

                var Wfs=ModifySet(before1.Region,m1.Region,m1.Region,sfts);     
                    var WFUnMod=    ModifySet(before1.Region,m1.Region,m1.Region,m1.Region,new BGc.IGt<Guid>(),true);
                var WFRoot=RootThirdRight(before1.Region,m1.Region,m1.Region,m1.Region,new BGc.IGt<Guid>());
                    var WFRename=RenameSet(before1.Region,m1.Region,m1.Region);
                    List<Guid> WRdel=new List<Guid>();
                    foreach(var i in Wfs)
                    {
                       if (before1.UnOh(i)!=null)
                        WRdel.Add(i);
                    }
                    // The sitemap flag is set when any of the four sitemap lists is non-empty; the
                    // region flag below follows the same rule.
                    result.LgTQ(ShMod.Count>0|| ShUnMod.Count>0|| ShRoot.Count >0||ShRename.Count>0);
                    
                    result.lgTo(Wfs.Count>0|| WFUnMod.Count>0|| WFRoot.Count >0|| WFRename.Count>0);

                    fordel.AddRange(shRdel);
                    fordel.AddRange(WRdel);
                // removedRes holds before2's libraries, addedRes before1's, and modifyRes m1's;
                // the code below relies on these contents, not on the names.
                var removedRes     =new  BGc.IGt<Guid>(before2.Libraries);
                var addedRes       =new  BGc.IGt<Guid>(before1.Libraries) ;
                var modifyRes      =new  BGc.IGt<Guid>(m1.Libraries);

                var ResDel      = removedRes.V2uc(addedRes);
                // before1's master and offline library ids that differ from before2's are forced
                // into m1 even if before2 already had them.
                var forsiteres=new BGc.IGt<Guid>();
                if(before1.HiFidelityMasterId!=before2.HiFidelityMasterId)
                {
                    forsiteres.Add(before1.HiFidelityMasterId);
                }
                if(before1.LoFidelityMasterId!=before2.LoFidelityMasterId)
                {  forsiteres.Add(before1.LoFidelityMasterId);
 }
                if(before1.OfflineLibraryId!=before2.OfflineLibraryId)
                {
                    forsiteres.Add(before1.OfflineLibraryId);
                }
                foreach(var res in before1.Libraries)
                {
                    if(!modifyRes.Contains(res))
                    {
                        // A before1 library missing from m1 is copied when before2 lacked it or it
                        // is one of the changed master or offline ids. Copying with m1 and then
                        // calling GnOT and AddPackage adds the entity and registers the package.
                        if(forsiteres.Contains(res)||!removedRes.Contains(res))
                        {
                            result.ogTT(true);
                            var nRes=(MzC.xzO)(object)before1.UnOh(res).Copy((SzW.rz2)m1);
                            m1.GnOT(nRes);
                            m1.AddPackage(res);
                            fordel.Add(res);
                        }
                    }
                }

                // For libraries that the three documents have in common, m1 takes before1's name
                // wherever before1 and before2 differ.
                foreach(var res in FHt.jHD.Intersect<Guid>(removedRes.Intersection(addedRes),modifyRes))
                {
                    var nval=before1.UnOh(res).jnjj();
                    var pval=before2.UnOh(res).jnjj();
                    if(nval!=pval)
                    {
                        m1.UnOh(res).inj7(nval);
                        result.ogTT(true);
                    }
                }

                // Libraries in ResDel that m1 still holds are removed from it.
                foreach(var res in ResDel)
                {
                    if(modifyRes.Contains(res))
                    {
                        result.ogTT(true);
                        m1.RemovePackage(res);
                    }
                }

                // The id fields are set only after the loop above has copied in the matching
                // libraries.
                if(before1.HiFidelityMasterId!=before2.HiFidelityMasterId)
                {
                    result.ogTT(true);
                    m1.HiFidelityMasterId = before1.HiFidelityMasterId;
                }

                if(before1.LoFidelityMasterId!=before2.LoFidelityMasterId)
                {
                    result.ogTT(true);
                    m1.LoFidelityMasterId = before1.LoFidelityMasterId;
                }

                if(before1.OfflineLibraryId!=before2.OfflineLibraryId)
                {
                    result.ogTT(true);
                    m1.OfflineLibraryId = before1.OfflineLibraryId;
                }
            
                // The ygTW flag is set when Mqnr returns any entries.
                var  Arr    =Mqnr(ts,before1,m1,m1);
               result.ygTW(!FHt.jHD.IsEmpty(Arr));
               iqn1(result,before1,before2,m1);
               // vqne takes the documents in a different order from its neighbours; that order
               // matters when editing.
               vqne(result,m1,before2,before1);
               yqnS(result,before1,before2,m1);
               Vqnl(result,before1,before2,m1);
               Cqni(result,before1,before2,m1);
               
               // xqY5 is given m1 and its path only when result.ugTI() reports true.
               if(result.ugTI())
               {
                   xqY5(m1,ff1,Eqns());
               }
                   m1=LoadDesignDocFromPath(ff1,Eqns());
               
               // fordel holds the placed sitemap and region ids that exist in before1, plus the
               // library ids copied into m1.
               result.FgTa(fordel);
       return result;
            
            }
        }
    }
}
