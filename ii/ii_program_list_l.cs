/*
 * Holds the stack of nested programs, with the root at index 0, and keeps z_mt_n.program_n
 * pointing at the top entry. add_last_v pushes a program linked to the current top, and del_last_v
 * closes the top program's two read, write and serial slots before popping it. Both reset mouse
 * painting and cancel the socket receive.
 */
using System.Collections;

public class ii_program_list_l {
  // program stack class
  // a[0]:root program
  // a[n]:nested program
  private ii_z_l z_n;
  private ii_z_mt_l z_mt_n;
  public ArrayList a=new ArrayList();
  public ii_program_list_l(ii_z_l z_ni,ii_z_mt_l z_mt_ni) {
    z_n=z_ni;
    z_mt_n=z_mt_ni;
    add_last_v();
  }

  public void del_last_v() {
    if(0 < z_n.count(a)) {
      for(int i=0; 2 > i; i++) {
        z_mt_n.program_n.read_nx[i].read_close_v();
        z_mt_n.program_n.write_nx[i].write_close_v();
        if(z_mt_n.program_n.serialport_nx[i] != null) {
          z_mt_n.program_n.serialport_nx[i].close_v();
        }
        z_mt_n.program_n.serialport_nx[i]=null;
      }
      z_n.remove_v(a,z_n.count(a)-1);
      z_mt_n.mouse_paint_n=null;
      z_mt_n.socket_n.receive_cancel();
    }
    // Becomes null once the last program has been removed.
    z_mt_n.program_n=0 >= z_n.count(a) ? null : (ii_program_l)z_n.get_n(a,z_n.count(a)-1);
  }
  public void add_last_v() {
    z_mt_n.program_n=new ii_program_l(z_n,z_mt_n,0 >= z_n.count(a) ? null :
      (ii_program_l)z_n.get_n(a,z_n.count(a)-1));
    z_n.add_v(a,z_mt_n.program_n);
    z_mt_n.mouse_paint_n=null;
    z_mt_n.socket_n.receive_cancel();
  }
}
