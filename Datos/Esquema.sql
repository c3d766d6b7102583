-- Base de datos PelneNor: tablas que leen y escriben las clases *CD, el procedimiento
-- PA_ValidarTurno y los catálogos que ninguna pantalla de la app crea.

CREATE TABLE ROL (
    id_rol int PRIMARY KEY,
    nombre_rol varchar(50) NOT NULL,
    detalle_rol varchar(100) NOT NULL
);

CREATE TABLE USUARIO (
    cedula_usuario varchar(13) PRIMARY KEY,
    id_rol int NOT NULL,
    contrasena varchar(50) NOT NULL
);

CREATE TABLE PACIENTE (
    id_paciente int PRIMARY KEY,
    cedula_usuario varchar(13) NOT NULL,
    nombre_paciente varchar(50) NOT NULL,
    apellido_paciente varchar(50) NOT NULL,
    direccion_paciente varchar(100) NOT NULL,
    telefono_paciente varchar(10) NOT NULL,
    sexo_paciente varchar(10) NOT NULL
);

CREATE TABLE DEPARTAMENTO (
    id_departamento int PRIMARY KEY,
    nombre_departamento varchar(50) NOT NULL,
    extension varchar(10) NOT NULL
);

CREATE TABLE MEDICO (
    id_medico int PRIMARY KEY,
    id_departamento int NOT NULL,
    cedula_usuario varchar(13) NOT NULL,
    nombre_medico varchar(50) NOT NULL,
    apellido_medico varchar(50) NOT NULL,
    direccion_medico varchar(100) NOT NULL,
    telefono_medico varchar(10) NOT NULL,
    sexo_medico varchar(10) NOT NULL
);

CREATE TABLE SERVICIO (
    id_servicio int PRIMARY KEY,
    nombre_servicio varchar(50) NOT NULL,
    costo_servicio numeric(10, 2) NOT NULL,
    diagnostico varchar(100) NOT NULL
);

CREATE TABLE TURNO (
    id_turno int PRIMARY KEY,
    id_paciente int NOT NULL,
    id_medico int NOT NULL,
    id_servicio int NOT NULL,
    fecha date NOT NULL,
    hora varchar(5) NOT NULL,
    estado varchar(20) NOT NULL
);

-- Turnos de un médico en un día y hora.
CREATE FUNCTION PA_ValidarTurno(fecha timestamp, hora varchar, id_medico int) RETURNS SETOF TURNO AS $$
    SELECT * FROM TURNO
    WHERE TURNO.fecha = PA_ValidarTurno.fecha
      AND TURNO.hora = PA_ValidarTurno.hora
      AND TURNO.id_medico = PA_ValidarTurno.id_medico
$$ LANGUAGE sql;

INSERT INTO ROL VALUES
    (1, 'Medico', 'Atiende los turnos'),
    (2, 'Paciente', 'Agenda sus turnos');

INSERT INTO DEPARTAMENTO VALUES
    (1, 'Cardiologia', '101'),
    (2, 'Pediatria', '102'),
    (3, 'Traumatologia', '103');

INSERT INTO MEDICO VALUES
    (1, 1, '1712345678', 'Carlos Andres', 'Perez Mora', 'Av. Amazonas 120', '0991234567', 'Masculino'),
    (2, 2, '1723456789', 'Maria Jose', 'Lopez Vega', 'Calle Bolivar 45', '0992345678', 'Femenino'),
    (3, 3, '1734567890', 'Luis Alberto', 'Torres Ruiz', 'Av. Colon 300', '0993456789', 'Masculino');

INSERT INTO SERVICIO VALUES
    (1, 'Consulta general', 25.00, 'Revision general'),
    (2, 'Control pediatrico', 30.00, 'Control de crecimiento'),
    (3, 'Radiografia', 45.50, 'Imagen de fracturas');
