-- prc_ptv_mantenimiento_categoria (clsCategoria): arbol de categorias de la empresa, CAT_PADRE 0 arriba.
-- Sentencias: SELECT_TODOS (por descripcion), SELECT_ACTIVOS y SELECT_TIPO (por estado), SELECT_HIJOS (las que
-- tienen padre, por estado), SELECT_POR_GRUPO (hijas de intPadre, por estado y descripcion), SELEC_GRUPO (las del
-- mismo padre que intID, por estado), SELECT_UNO, SELECT_POR_PADRE (hijas de intPadre), SELECT_SUPERIOR (la
-- categoria de la que cuelga intPadre), SELECT_PADRES (las de arriba), SELECT_ORDEN (siguiente orden libre bajo
-- intPadre), INSERT (devuelve el CAT_ID nuevo), UPDATE (devuelve el CAT_ID).
DELIMITER //
CREATE PROCEDURE prc_ptv_mantenimiento_categoria(
    IN varSentencia VARCHAR(50),
    IN intID INT,
    IN intEmpID INT,
    IN intPadre INT,
    IN varDescripcion VARCHAR(200),
    IN intOrden INT,
    IN intEstado INT,
    IN varUsuarioCrea VARCHAR(50))
BEGIN
    CASE varSentencia
    WHEN 'SELECT_TODOS' THEN
        SELECT * FROM ptv_categoria
        WHERE CAT_EMP_ID = intEmpID AND IFNULL(CAT_DESCRIPCION, '') LIKE CONCAT('%', IFNULL(varDescripcion, ''), '%')
        ORDER BY CAT_PADRE, CAT_ORDEN;
    WHEN 'SELECT_ACTIVOS' THEN
        SELECT * FROM ptv_categoria WHERE CAT_EMP_ID = intEmpID AND CAT_ESTADO = intEstado ORDER BY CAT_PADRE, CAT_ORDEN;
    WHEN 'SELECT_TIPO' THEN
        SELECT CAT_ID, CAT_DESCRIPCION FROM ptv_categoria WHERE CAT_EMP_ID = intEmpID AND CAT_ESTADO = intEstado
        ORDER BY CAT_DESCRIPCION;
    WHEN 'SELECT_HIJOS' THEN
        SELECT CAT_ID, CAT_DESCRIPCION FROM ptv_categoria WHERE CAT_EMP_ID = intEmpID AND CAT_ESTADO = intEstado AND CAT_PADRE <> 0
        ORDER BY CAT_DESCRIPCION;
    WHEN 'SELECT_POR_GRUPO' THEN
        SELECT CAT_ID, CAT_DESCRIPCION FROM ptv_categoria
        WHERE CAT_EMP_ID = intEmpID AND CAT_ESTADO = intEstado AND CAT_PADRE = intPadre
          AND IFNULL(CAT_DESCRIPCION, '') LIKE CONCAT('%', IFNULL(varDescripcion, ''), '%')
        ORDER BY CAT_ORDEN;
    WHEN 'SELEC_GRUPO' THEN
        SELECT g.CAT_ID, g.CAT_DESCRIPCION FROM ptv_categoria n
        JOIN ptv_categoria g ON g.CAT_EMP_ID = n.CAT_EMP_ID AND g.CAT_PADRE = n.CAT_PADRE
        WHERE n.CAT_EMP_ID = intEmpID AND n.CAT_ID = intID AND g.CAT_ESTADO = intEstado
        ORDER BY g.CAT_ORDEN;
    WHEN 'SELECT_UNO' THEN
        SELECT * FROM ptv_categoria WHERE CAT_EMP_ID = intEmpID AND CAT_ID = intID;
    WHEN 'SELECT_POR_PADRE' THEN
        SELECT CAT_ID, CAT_DESCRIPCION FROM ptv_categoria WHERE CAT_EMP_ID = intEmpID AND CAT_PADRE = intPadre ORDER BY CAT_ORDEN;
    WHEN 'SELECT_SUPERIOR' THEN
        SELECT s.CAT_ID, s.CAT_DESCRIPCION FROM ptv_categoria n
        JOIN ptv_categoria s ON s.CAT_EMP_ID = n.CAT_EMP_ID AND s.CAT_ID = n.CAT_PADRE
        WHERE n.CAT_EMP_ID = intEmpID AND n.CAT_ID = intPadre;
    WHEN 'SELECT_PADRES' THEN
        SELECT CAT_ID, CAT_DESCRIPCION FROM ptv_categoria WHERE CAT_EMP_ID = intEmpID AND CAT_PADRE = 0 ORDER BY CAT_ORDEN;
    WHEN 'SELECT_ORDEN' THEN
        SELECT IFNULL(MAX(CAT_ORDEN), 0) + 1 AS CAT_ORDEN FROM ptv_categoria WHERE CAT_EMP_ID = intEmpID AND CAT_PADRE = intPadre;
    WHEN 'INSERT' THEN
        INSERT INTO ptv_categoria (CAT_EMP_ID, CAT_PADRE, CAT_DESCRIPCION, CAT_ORDEN, CAT_ESTADO, CAT_USUARIO_CREA, CAT_FECHA_CREA)
        VALUES (intEmpID, IFNULL(intPadre, 0), varDescripcion, intOrden, intEstado, varUsuarioCrea, NOW());
        SELECT LAST_INSERT_ID() AS CAT_ID;
    WHEN 'UPDATE' THEN
        UPDATE ptv_categoria
        SET CAT_PADRE = IFNULL(intPadre, 0), CAT_DESCRIPCION = varDescripcion, CAT_ORDEN = intOrden, CAT_ESTADO = intEstado,
            CAT_USUARIO_MODIFICA = varUsuarioCrea, CAT_FECHA_MODIFICA = NOW()
        WHERE CAT_EMP_ID = intEmpID AND CAT_ID = intID;
        SELECT intID AS CAT_ID;
    ELSE
        CALL prc_sentencia_desconocida('prc_ptv_mantenimiento_categoria', varSentencia);
    END CASE;
END //
DELIMITER ;
