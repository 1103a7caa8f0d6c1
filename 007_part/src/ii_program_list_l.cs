/*
 * Keeps a stack of program objects and mirrors its top into the controller's program_n field. The
 * constructor pushes the first entry. add_last_v pushes a new program built with the previous top
 * as its third argument. del_last_v closes the top program's two read/write channel pairs and
 * serial ports, then pops it. Both reset mouse_paint_n and cancel any pending socket receive.
 */
using System.Collections;

public class ii_program_list_l {
    StringHelper    z_n    = null;
    JobController z_mt_n = null;

    public ArrayList Programs = new ArrayList();

    public ii_program_list_l(StringHelper z_ni,JobController z_mt_ni) {
        z_n    = z_ni;
        z_mt_n = z_mt_ni;
        add_last_v();
    }

    public void del_last_v() {
        if (0 < z_n.count(Programs)) {
            // Channel slots 0 and 1 belong to the program being removed, so they are closed before
            // it leaves the list.
            for (int i = 0; 2 > i ; i++) {
                z_mt_n.program_n.read_nx[i].read_close_v();
                z_mt_n.program_n.write_nx[i].write_close_v();
                if (null != z_mt_n.program_n.serialport_nx[i]) {
                    z_mt_n.program_n.serialport_nx[i].close_v();
                }
                z_mt_n.program_n.serialport_nx[i] = null;
            }
            z_n.remove_v(Programs,z_n.count(Programs)-1);
            z_mt_n.mouse_paint_n = null;
            z_mt_n.socket_n.receive_cancel();
        }
        // The new top, or null once the list is empty, becomes the controller's current program.
        if (0 < z_n.count(Programs)) {z_mt_n.program_n = (ii_program_l)z_n.get_n(Programs,z_n.count(Programs)-1);}
        else                        {                z_mt_n.program_n = null            ;}
    }
    public void add_last_v() {
        z_mt_n.program_n = new ii_program_l(z_n,z_mt_n
                                           , 0 < z_n.count(Programs) ? (ii_program_l)z_n.get_n(Programs,z_n.count(Programs)-1) : null);
        z_n.add_v(Programs,z_mt_n.program_n);
        z_mt_n.mouse_paint_n = null;
        z_mt_n.socket_n.receive_cancel();
    }
}
