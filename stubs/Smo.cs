// Stands in for SQL Server Management Objects on a local PostgreSQL server.
using System;
using System.Collections.Generic;
using Npgsql;

namespace Microsoft.SqlServer.Management.Smo;

public class Server
{
}

public enum DependencyType
{
    Children
}

public class UrnCollection : List<Urn>
{
}

public record Urn(String Path)
{
    public static explicit operator String(Urn urn) => String.Concat(urn.Path.Split('\n', StringSplitOptions.TrimEntries));
}

public class DependencyTreeNode
{
    public Urn Urn;
    public DependencyTreeNode FirstChild;
    public DependencyTreeNode NextSibling;
    public bool HasChildNodes => FirstChild != null;
}

public class DependencyTree : DependencyTreeNode
{
}

public class Scripter
{
    /// <summary>
    /// The server argument is ignored, unlike SMO, which works through that server's connection;
    /// children come from a PostgreSQL database on localhost instead.
    /// </summary>
    public Scripter(Server server)
    {
    }

    /// <summary>
    /// The type argument is ignored, so children are always found.
    /// </summary>
    public DependencyTree DiscoverDependencies(UrnCollection urns, DependencyType type) => new() { FirstChild = Chain(urns, 0) };

    private static DependencyTreeNode Chain(UrnCollection urns, int index) => index == urns.Count ? null : new() { Urn = urns[index], FirstChild = Chain(Children(urns[index]), 0), NextSibling = Chain(urns, index + 1) };

    private static UrnCollection Children(Urn urn)
    {
        String[] parts = ((String)urn).Split('\'');
        using NpgsqlConnection connection = new("Host=localhost;Database=" + parts[3]);
        connection.Open();
        NpgsqlCommand command = new("SELECT DISTINCT relname, nspname FROM pg_constraint JOIN pg_class c ON c.oid = conrelid JOIN pg_namespace n ON n.oid = relnamespace WHERE confrelid = format('%I.%I', $1, $2)::regclass AND conrelid <> confrelid ORDER BY 1, 2", connection);
        command.Parameters.AddWithValue(parts[7]);
        command.Parameters.AddWithValue(parts[5]);
        NpgsqlDataReader reader = command.ExecuteReader();
        UrnCollection children = new();
        while (reader.Read())
        {
            parts[5] = reader.GetString(0);
            parts[7] = reader.GetString(1);
            children.Add(new(String.Join("'", parts)));
        }
        return children;
    }
}
