/*
 * Stack of ii_program_l objects, with ProgramContext.program_n kept on the last entry, or null
 * once empty; the constructor pushes the first program.
 */
using System.Collections;

public class ii_program_list_l {
	private CommandContext z_n;
	private ProgramContext z_mt_n ;

	public ArrayList Programs = new ArrayList();
	public ii_program_list_l( CommandContext z_ni,ProgramContext z_mt_ni) {
		z_n = z_ni;
		z_mt_n = z_mt_ni;
		add_last_v();
	}

	/// <summary>
	/// Closes both reader/writer slots and any serial port of the top program before removing it;
	/// on an empty list it only sets program_n to null.
	/// </summary>
	public void del_last_v() {
		int i_i;
		if ( 0 < z_n.count( Programs ) ) {
			for ( i_i=0; i_i<2 ; i_i ++ ) {
				z_mt_n.program_n.read_nx[i_i].read_close_v();
				z_mt_n.program_n.write_nx[i_i].write_close_v();
				if ( ! z_n.equal_b( z_mt_n.program_n.serialport_nx[i_i],null)) {
					z_mt_n.program_n.serialport_nx[i_i].close_v();
				}
				z_mt_n.program_n.serialport_nx[i_i] = null;
			}
			z_n.remove_v( Programs,z_n.count( Programs ) - 1 );
		}
		z_mt_n.program_n = ( z_n.count( Programs ) <= 0 ? null : (ii_program_l) z_n.get_n( Programs,z_n.count( Programs ) - 1 ) );
	}

	public void add_last_v() {
		// The new program receives the previous top as its parent argument, or null for the first.
		z_mt_n.program_n = new ii_program_l( z_n,z_mt_n,( z_n.count( Programs ) <= 0 ? null : (ii_program_l) z_n.get_n( Programs, z_n.count( Programs ) - 1 ) ) );
		z_n.add_v( Programs,z_mt_n.program_n );
	}
}
