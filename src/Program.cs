/*
 * Collects two table URNs, asks SMO's Scripter to discover their child dependencies, and prints
 * each node's URN depth-first, indented by one tab per level.
 */
using System;
using Microsoft.SqlServer.Management.Smo;

namespace ScirptMultipleUrn
{
    class Program
    {

        /// <summary>
        /// Prints the node, recurses into its first child at depth+1, then into its next sibling at
        /// the same depth, so stack depth grows with both tree depth and sibling count.
        /// </summary>
        static void TreeMember(DependencyTreeNode node, int depth)
        {
            String Indent = new string('\t', depth);
            Console.WriteLine(Indent + (String)node.Urn);
            if (node.HasChildNodes)
                TreeMember(node.FirstChild, depth + 1);
            DependencyTreeNode sibling = node.NextSibling;
            if (sibling != null)
                TreeMember(sibling, depth);
        }

        static void Main(string[] args)
        {
            Scripter s = new Scripter(new Server());
            UrnCollection UrnsToBeScripted = new UrnCollection();
            UrnsToBeScripted.Add(new Urn(@"Server[@Name='dbserver.example']
                /Database[@Name='AdventureWorks']
                /Table[@Name='Customer' and @Schema='Sales']"));
            UrnsToBeScripted.Add(new Urn(@"Server[@Name='dbserver.example']
                /Database[@Name='AdventureWorks']
                /Table[@Name='SalesTerritory' and @Schema='Sales']"));
            DependencyTree dTree = s.DiscoverDependencies(UrnsToBeScripted, DependencyType.Children);
            // TreeMember expects a non-null node.
            DependencyTreeNode current = dTree.FirstChild;
            TreeMember(current, 0);
        }
    }
}
