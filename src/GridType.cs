/// <summary>
/// Chooses whether a grid is organised by rows or by columns.
/// </summary>
public enum GridType
{
	RowBased,
	ColumnBased
}
