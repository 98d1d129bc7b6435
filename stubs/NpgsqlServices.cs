// Stand-in for an Entity Framework 6 provider for PostgreSQL, which NuGet does not serve here: the
// provider manifest of the store types that Model1.ssdl uses, and PostgreSQL text for the command trees
// that the site's queries and SaveChanges produce, every value sent as a parameter; Npgsql runs it.
using System;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.IO;
using System.Linq;
using System.Xml;

namespace Npgsql
{
    public class NpgsqlServices : DbProviderServices
    {
        public static NpgsqlServices Instance { get; } = new NpgsqlServices();

        /// <summary>
        /// The token is always "15" here, whatever the connection; the Npgsql provider reads it
        /// from the connected server's version.
        /// </summary>
        protected override string GetDbProviderManifestToken(DbConnection connection) => "15";

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken) => new Manifest();

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var command = new NpgsqlCommand();
            foreach (var parameter in commandTree.Parameters) AddParameter(command, parameter.Key, parameter.Value, null);
            command.CommandText = new SqlGenerator(command).Generate(commandTree);
            return CreateCommandDefinition(command);
        }

        internal static string AddParameter(NpgsqlCommand command, string name, TypeUsage type, object value)
        {
            var kind = ((PrimitiveType)type.EdmType).PrimitiveTypeKind;
            command.Parameters.Add(new NpgsqlParameter(name, value) { DbType = (DbType)Enum.Parse(typeof(DbType), kind.ToString()) });
            return "@" + name;
        }
    }

    class Manifest : DbXmlEnabledProviderManifest
    {
        /// <summary>
        /// Only five store types are declared here, so any other column type in the model has no
        /// mapping; the Npgsql provider's manifest covers many more PostgreSQL types.
        /// </summary>
        const string Types = @"<ProviderManifest Namespace='PostgreSQL' xmlns='http://schemas.microsoft.com/ado/2006/04/edm/providermanifest'><Types>
            <Type Name='int4' PrimitiveTypeKind='Int32'/><Type Name='float8' PrimitiveTypeKind='Double'/>
            <Type Name='text' PrimitiveTypeKind='String'><FacetDescriptions><MaxLength DefaultValue='1073741823' Constant='true'/>
                <Unicode DefaultValue='true' Constant='true'/><FixedLength DefaultValue='false' Constant='true'/></FacetDescriptions></Type>
            <Type Name='bytea' PrimitiveTypeKind='Binary'><FacetDescriptions><MaxLength DefaultValue='1073741823' Constant='true'/>
                <FixedLength DefaultValue='false' Constant='true'/></FacetDescriptions></Type>
            <Type Name='timestamp' PrimitiveTypeKind='DateTime'><FacetDescriptions><Precision DefaultValue='6' Constant='true'/></FacetDescriptions></Type>
            </Types></ProviderManifest>";

        public Manifest() : base(XmlReader.Create(new StringReader(Types))) { }

        public override TypeUsage GetEdmType(TypeUsage storeType) =>
            TypeUsage.CreateDefaultTypeUsage(PrimitiveType.GetEdmPrimitiveType(((PrimitiveType)storeType.EdmType).PrimitiveTypeKind));

        public override TypeUsage GetStoreType(TypeUsage edmType) =>
            TypeUsage.CreateDefaultTypeUsage(GetStoreTypes().First(t => t.PrimitiveTypeKind == ((PrimitiveType)edmType.EdmType).PrimitiveTypeKind));

        /// <summary>
        /// This stub never gives schema information, and any request for it throws, whereas the
        /// Npgsql provider returns its store schema definition and mapping.
        /// </summary>
        protected override XmlReader GetDbInformation(string informationType) => throw new NotSupportedException(informationType);
    }

    class SqlGenerator
    {
        readonly NpgsqlCommand command;

        public SqlGenerator(NpgsqlCommand command) { this.command = command; }

        public string Generate(DbCommandTree tree)
        {
            switch (tree)
            {
                case DbQueryCommandTree query:
                    return Sql(query.Query);
                case DbInsertCommandTree insert:
                    var clauses = insert.SetClauses.Cast<DbSetClause>().ToList();
                    return "INSERT INTO " + From(insert.Target) + " (" + string.Join(", ", clauses.Select(c => Column(c.Property)))
                        + ") VALUES (" + string.Join(", ", clauses.Select(c => Sql(c.Value))) + ")" + Returning(insert.Returning);
                case DbUpdateCommandTree update:
                    return "UPDATE " + From(update.Target) + " SET "
                        + string.Join(", ", update.SetClauses.Cast<DbSetClause>().Select(c => Column(c.Property) + " = " + Sql(c.Value)))
                        + " WHERE " + Sql(update.Predicate) + Returning(update.Returning);
                case DbDeleteCommandTree delete:
                    return "DELETE FROM " + From(delete.Target) + " WHERE " + Sql(delete.Predicate);
            }
            throw new NotSupportedException(tree.CommandTreeKind.ToString());
        }

        static string Quote(string name) => "\"" + name + "\"";

        static string Column(DbExpression property) => Quote(((DbPropertyExpression)property).Property.Name);

        string Returning(DbExpression returning) => returning == null ? "" : " RETURNING " + Columns(returning);

        string From(DbExpressionBinding binding)
        {
            var input = binding.Expression is DbScanExpression ? Sql(binding.Expression) : "(" + Sql(binding.Expression) + ")";
            return input + " AS " + Quote(binding.VariableName);
        }

        string Columns(DbExpression projection)
        {
            var instance = (DbNewInstanceExpression)projection;
            var names = ((RowType)instance.ResultType.EdmType).Properties;
            return string.Join(", ", instance.Arguments.Select((a, i) => Sql(a) + " AS " + Quote(names[i].Name)));
        }

        string Sql(DbExpression e)
        {
            switch (e)
            {
                case DbScanExpression scan:
                    return Quote(scan.Target.Schema) + "." + Quote(scan.Target.Table ?? scan.Target.Name);
                case DbFilterExpression filter:
                    return "SELECT * FROM " + From(filter.Input) + " WHERE " + Sql(filter.Predicate);
                case DbProjectExpression project:
                    return "SELECT " + Columns(project.Projection) + " FROM " + From(project.Input);
                case DbLimitExpression limit:
                    return "SELECT * FROM (" + Sql(limit.Argument) + ") AS " + Quote("Limit") + " LIMIT " + Sql(limit.Limit);
                case DbPropertyExpression property:
                    return Sql(property.Instance) + "." + Quote(property.Property.Name);
                case DbVariableReferenceExpression variable:
                    return Quote(variable.VariableName);
                case DbParameterReferenceExpression parameter:
                    return "@" + parameter.ParameterName;
                case DbConstantExpression constant:
                    return NpgsqlServices.AddParameter(command, "c" + command.Parameters.Count, constant.ResultType, constant.Value);
                case DbNullExpression _:
                    return "NULL";
                case DbIsNullExpression isNull:
                    return "(" + Sql(isNull.Argument) + " IS NULL)";
                case DbNotExpression not:
                    return "(NOT " + Sql(not.Argument) + ")";
                case DbAndExpression and:
                    return "(" + Sql(and.Left) + " AND " + Sql(and.Right) + ")";
                case DbOrExpression or:
                    return "(" + Sql(or.Left) + " OR " + Sql(or.Right) + ")";
                case DbComparisonExpression compare:
                    var op = compare.ExpressionKind == DbExpressionKind.Equals ? " = " : compare.ExpressionKind == DbExpressionKind.NotEquals ? " <> "
                        : compare.ExpressionKind == DbExpressionKind.LessThan ? " < " : compare.ExpressionKind == DbExpressionKind.LessThanOrEquals ? " <= "
                        : compare.ExpressionKind == DbExpressionKind.GreaterThan ? " > " : " >= ";
                    return "(" + Sql(compare.Left) + op + Sql(compare.Right) + ")";
            }
            // Expression kinds outside this list, such as joins, sorts or function calls, throw
            // here; the Npgsql provider translates them to SQL.
            throw new NotSupportedException(e.ExpressionKind.ToString());
        }
    }
}
