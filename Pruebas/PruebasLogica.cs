/*
 * Tests business classes directly: the role and user listings against the database, and the
 * reachability check against a local TCP port.
 */
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using blog.qualario.com;
using Entidades;
using Logica;
using Xunit;

namespace Pruebas
{
    // Lo que ninguna pantalla alcanza, contra la base que inició el comando del README.
    public class PruebasLogica
    {
        [Fact]
        public void Catalogos_ListanRolesYUsuarios()
        {
            // Expects the database to list role 2 as "Paciente" already.
            Assert.Contains(new RolLN().ListarRol(), r => r.Id_rol == 2 && r.Nombre_rol == "Paciente");

            var usuarioLN = new UsuarioLN();
            Assert.True(usuarioLN.IngresarUsuario(new Usuario { Cedula = "0000000001", Roles = 2, Contrasena = "clave" }));
            Assert.Contains(usuarioLN.ListarUsuario(), u => u.Cedula == "0000000001" && u.Roles == 2 && u.Contrasena == "clave");
        }

        [Fact]
        public async Task IsRemoteReachable_SoloSiElPuertoEscucha()
        {
            // Port 0 lets the system pick a free port. It is read back from LocalEndpoint so the
            // URL points at a socket that is listening.
            var escucha = new TcpListener(IPAddress.Loopback, 0);
            escucha.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)escucha.LocalEndpoint).Port;
            Assert.True(await ErrorConexion.Instance.IsRemoteReachable(url));

            // Once the listener stops, the same port refuses connections, so the check must now
            // return false.
            escucha.Stop();
            Assert.False(await ErrorConexion.Instance.IsRemoteReachable(url));
        }
    }
}
