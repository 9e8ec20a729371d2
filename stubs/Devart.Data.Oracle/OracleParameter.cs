// Stand-in for Devart.Data.Oracle, the commercial Oracle client that no package registry serves.
// It carries a parameter's name, Oracle type, value and direction to the command; it runs nothing.
using System.Data;
using System.Data.Common;

namespace Devart.Data.Oracle
{
    public enum OracleDbType
    {
        Char,
        Date,
        DateTime,
        Int64,
        Integer,
        Number,
        VarChar
    }

    public class OracleParameter : DbParameter
    {
        public OracleParameter(string parameterName, OracleDbType dbType)
        {
            ParameterName = parameterName;
            OracleDbType = dbType;
        }

        public OracleParameter(string parameterName, OracleDbType dbType, ParameterDirection direction)
            : this(parameterName, dbType)
        {
            Direction = direction;
        }

        public OracleParameter(string parameterName, OracleDbType dbType, object value, ParameterDirection direction)
            : this(parameterName, dbType, direction)
        {
            Value = value;
        }

        public OracleDbType OracleDbType { get; set; }
        public override DbType DbType { get; set; }
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override object Value { get; set; }

        /// <summary>
        /// Empty here, so nothing is reset; the real client returns the parameter's type to its
        /// default, which is inferred from the value.
        /// </summary>
        public override void ResetDbType()
        {
        }
    }
}
