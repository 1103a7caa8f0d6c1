/// <summary>
/// Keeps the programs as a stack in Programs and points the session's program_n at the top. The
/// constructor pushes a first program, and add_last_v builds a new one, passing the current top,
/// and pushes it. del_last_v closes program_n's two readers, its two writers and any open serial
/// ports. It then pops the last entry and points program_n at the new top, or at null when the list
/// is empty.
/// </summary>
public class ii_program_list_l
{
private SqlContext z_n; private SessionContext z_mt_n;
public System.Collections.ArrayList Programs = new System.Collections.ArrayList();

public ii_program_list_l( SqlContext z_ni, SessionContext z_mt_ni )
{
	z_n = z_ni; z_mt_n = z_mt_ni;
	add_last_v();
}

public void del_last_v()
{
	if( 0 < z_n.count( Programs ) ) {
		for( int x_ii = 0; x_ii < 2; x_ii++ ) {
			z_mt_n.program_n.read_nx[x_ii].read_close_v();
			z_mt_n.program_n.write_nx[x_ii].write_close_v();
			if( ! ( null == z_mt_n.program_n.serialport_nx[x_ii] ) ) z_mt_n.program_n.serialport_nx[x_ii].close_v();
			z_mt_n.program_n.serialport_nx[x_ii] = null;
		}
		z_n.remove_v( Programs, z_n.count( Programs ) - 1 );
	}
	z_mt_n.program_n = 0 < z_n.count( Programs ) ? ( ii_program_l )z_n.get_n( Programs, z_n.count( Programs ) - 1 ) : null;
}

public void add_last_v()
{
	z_mt_n.program_n = new ii_program_l( z_n, z_mt_n, 0 < z_n.count( Programs ) ? ( ii_program_l )z_n.get_n( Programs, z_n.count( Programs ) - 1 ) : null );
	z_n.add_v( Programs, z_mt_n.program_n );
}
}
